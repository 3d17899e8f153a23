/*
 * A protobuf-net contract with a single optional varint field, returncode, which is field 1.
 * NETMSG maps it to S2C_RET_SERVERLOGINFAILED. A returncode of 0 equals the default and is not
 * written, so an empty body decodes as 0.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace msg {
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_Ret_ServerLoginFailed_SC")]
  public class MSG_Ret_ServerLoginFailed_SC : global::ProtoBuf.IExtensible
  {
    public MSG_Ret_ServerLoginFailed_SC() {}
    
    private uint _returncode = default(uint);
    /// <summary>
    /// 网关登录失败的错误码 (ErrorCode.GatewayErrorCode)
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"returncode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint returncode
    {
      get { return _returncode; }
      set { _returncode = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
