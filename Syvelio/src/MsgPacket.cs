/*
 * Holds one message's id, sequence number, error code and Lua byte payload.
 */
using LuaInterface;

public class MsgPacket
{
    public ushort id;
    public int seq;
    public ushort errno;
    public LuaInterface.LuaByteBuffer data;
};
