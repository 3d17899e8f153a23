/*
 * A protobuf-net message with a repeated uint field 1, indexvec, and an optional uint field 2,
 * watchindex, both varint-encoded; unknown fields are kept in the extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace msg {
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSG_GetNineSceneData_CS")]
  public class MSG_GetNineSceneData_CS : global::ProtoBuf.IExtensible
  {
    public MSG_GetNineSceneData_CS() {}
    
    /// <summary>
    /// There is no setter, so callers and the deserializer fill this list in place.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _indexvec = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(1, Name=@"indexvec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<uint> indexvec {
      get { return _indexvec; }
    }
  
    /// <summary>
    /// The default 0 matches DefaultValue, so a watchindex of 0 is left out of the serialized
    /// output.
    /// </summary>
    private uint _watchindex = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"watchindex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint watchindex
    {
      get { return _watchindex; }
      set { _watchindex = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
