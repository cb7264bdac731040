using System.Collections;

namespace Pelmevia.DataAccess
{
	/// <summary>
	/// Base of the typed collections of rule objects (e.g. WtAttachmentRulesCollection): a CollectionBase
	/// whose List the derived class reaches.
	/// </summary>
	public class CollectionWithEvents : CollectionBase
	{
	}
}
