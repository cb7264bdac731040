namespace CyvaVik
{
	/// <summary>
	/// The Time Server's data interface (Members.m_RemoteDatabaseObject). The desktop program
	/// connects it (MainApp.InitializeService) but calls nothing through it, so it declares no
	/// method; everything the clients call is on CyvaVikRemoteInterface.
	/// </summary>
	public interface CyvaVikDataInterface
	{
	}
}
