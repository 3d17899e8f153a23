// Stand-in for tolua#'s LuaByteBuffer: a byte array handed between C# and Lua.
namespace LuaInterface
{
    public class LuaByteBuffer
    {
        public byte[] buffer;

        public LuaByteBuffer(byte[] buf)
        {
            buffer = buf;
        }
    }
}
