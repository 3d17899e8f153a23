/*
 * Gives stream access to extension data, where each Begin call for appending or querying is
 * matched by an End call, plus a length query.
 */
using System.IO;

namespace ProtoBuf
{
	public interface IExtension
	{
		Stream BeginAppend();

		void EndAppend(Stream stream, bool commit);

		Stream BeginQuery();

		void EndQuery(Stream stream);

		int GetLength();
	}
}
