// Stand-in for tolua#'s LuaFunction: a Lua function C# can call (protected call; a Lua error
// comes back as a LuaException).
namespace LuaInterface
{
    public class LuaFunction : LuaBaseRef
    {
        public LuaFunction(int reference, LuaState state) : base(reference, state)
        {
        }

        // The function's results (numbers as double, tables as LuaTable), or null when it
        // returns nothing.
        public object[] Call(params object[] args)
        {
            CheckAlive();
            return luaState.CallRef(reference, args);
        }
    }
}
