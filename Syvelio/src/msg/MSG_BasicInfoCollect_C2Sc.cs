/*
 * A protobuf-net contract with one unsigned field and five string fields, numbered 1 to 6 and all
 * optional. A value equal to its DefaultValue (0 or the empty string) is left off the wire, and a
 * missing field reads back as that default. NETMSG gives this message the number
 * C2S_REQ_BASICINFO.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace msg {
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_BasicInfoCollect_C2Sc")]
  public class MSG_BasicInfoCollect_C2Sc : global::ProtoBuf.IExtensible
  {
    public MSG_BasicInfoCollect_C2Sc() {}
    
    private uint _client_version = default(uint);
    /// <summary>
    /// TwosComplement on a uint is a plain varint: 127 takes one byte and 128 takes two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"client_version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint client_version
    {
      get { return _client_version; }
      set { _client_version = value; }
    }

    /// <summary>
    /// The strings start as the empty string rather than null, which matches their DefaultValue. A
    /// new message therefore serializes with no string fields at all.
    /// </summary>
    private string _phone = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"phone", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string phone
    {
      get { return _phone; }
      set { _phone = value; }
    }

    private string _os_version = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"os_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string os_version
    {
      get { return _os_version; }
      set { _os_version = value; }
    }

    private string _country = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"country", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string country
    {
      get { return _country; }
      set { _country = value; }
    }

    private string _carrier = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"carrier", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string carrier
    {
      get { return _carrier; }
      set { _carrier = value; }
    }

    private string _network = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"network", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string network
    {
      get { return _network; }
      set { _network = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This holds wire fields the contract does not declare. Extensible.GetExtensionObject creates
    /// it lazily, and only when createIfMissing is true.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
