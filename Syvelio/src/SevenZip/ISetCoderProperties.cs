/*
 * Configures a coder from an array of property IDs and a matching array of property values.
 */
namespace SevenZip
{
	public interface ISetCoderProperties
	{
		void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
	}
}
