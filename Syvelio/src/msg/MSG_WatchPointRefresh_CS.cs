/*
 * A protobuf-net contract with two optional unsigned varint fields, watch_x (field 1) and watch_y
 * (field 2). Zero is the default for both, so a zero coordinate is not written and an absent one
 * reads back as 0. With both at 0 the message serializes to no bytes. Fields it does not declare
 * are kept in the extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace msg {
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_WatchPointRefresh_CS")]
  public class MSG_WatchPointRefresh_CS : global::ProtoBuf.IExtensible
  {
    public MSG_WatchPointRefresh_CS() {}
    
    private uint _watch_x = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"watch_x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint watch_x
    {
      get { return _watch_x; }
      set { _watch_x = value; }
    }
    private uint _watch_y = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"watch_y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint watch_y
    {
      get { return _watch_y; }
      set { _watch_y = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
