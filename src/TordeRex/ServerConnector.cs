/*
 * A concrete ServerBase with no additions, so the address helpers can be created directly.
 */
namespace TordeRex
{
	public class ServerConnector : ServerBase
	{
		public ServerConnector()
		{
		}
	}
}
