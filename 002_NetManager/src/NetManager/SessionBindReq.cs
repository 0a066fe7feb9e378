/*
 * Holds only a device-id key constant; it sends and handles nothing.
 */
using SimpleJson;
namespace NetManager
{
	public class SessionBindReq
	{
		private const string DEVICE_ID = "DEVICEID";
		public SessionBindReq ()
		{
		}
	}
}
