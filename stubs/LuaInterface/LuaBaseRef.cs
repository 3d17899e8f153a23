// Stand-in for tolua#'s LuaBaseRef: a C# handle on a Lua value, held as a registry reference.
// Dispose frees it; a handle the C# GC finalizes gives its reference back to the state, which
// frees it in Collect (called by the looper every frame).
using System;

namespace LuaInterface
{
    public abstract class LuaBaseRef : IDisposable
    {
        internal int reference;
        internal LuaState luaState;
        protected bool beDisposed;

        protected LuaBaseRef(int reference, LuaState state)
        {
            this.reference = reference;
            luaState = state;
        }

        ~LuaBaseRef()
        {
            if (!beDisposed)
            {
                luaState.pendingUnrefs.Enqueue(reference);
            }
        }

        public virtual void Dispose()
        {
            if (!beDisposed)
            {
                beDisposed = true;
                luaState.Unref(reference);
                GC.SuppressFinalize(this);
            }
        }

        internal void CheckAlive()
        {
            if (beDisposed)
            {
                throw new LuaException(GetType().Name + " has been disposed");
            }
        }
    }
}
