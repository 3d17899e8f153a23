/*
 * Extends IProtoSerializer with type-level work: querying and invoking callbacks by type, and
 * creating instances from a ProtoReader when supported.
 */
namespace ProtoBuf.Serializers
{
	internal interface IProtoTypeSerializer : IProtoSerializer
	{
		bool HasCallbacks(ProtoBuf.Meta.TypeModel.CallbackType callbackType);

		bool CanCreateInstance();

		object CreateInstance(ProtoReader source);

		void Callback(object value, ProtoBuf.Meta.TypeModel.CallbackType callbackType, SerializationContext context);
	}
}
