/*
 * Fetches the recharge data and sends a recharge request. When errcode is -1, the reply's
 * NetReChargeData is stored in PlayerDataManager.ReChargeData. The errcode is always reported on
 * the route.
 */
using SimpleJson;

namespace NetManager
{
	public class ReChargeReq
	{
		private const string KEY_GUID = "GUID";
		public ReChargeReq ()
		{
		}

		public static void SendRequestReCharge()
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			ManagerHelper.GetNetManager().SendMessage("connector.shopHandler.getRechargeData",jsonData);
		}
		
		public static void OnResponseReCharge(NetEventBase ev)
		{
			CommonResult<NetReChargeData> result = NetCommonTools.AnalysisData<NetReChargeData> (ev.eventValue);
			if(result.errcode == -1)
			{
				PlayerDataManager.GetInstance().ReChargeData.SetValue(result.data);
			}
			
			EventHelper.OnRespone("connector.shopHandler.getRechargeData",result.errcode);
		}

		public static void SendRequestCharge()
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			ManagerHelper.GetNetManager().SendMessage("connector.shopHandler.recharge",jsonData);
		}

		public static void OnResponseCharge(NetEventBase ev)
		{
			CommonResult<NetReChargeData> result = NetCommonTools.AnalysisData<NetReChargeData> (ev.eventValue);
			if(result.errcode == -1)
			{
				PlayerDataManager.GetInstance().ReChargeData.SetValue(result.data);
				
				// A successful recharge also raises mailVersion by one.
				PlayerDataManager.GetInstance().VersionData.Value.mailVersion++;
			}
			EventHelper.OnRespone("connector.shopHandler.recharge",result.errcode);
		}
		
		/// <summary>
		/// Applies the same mailVersion increment as a successful recharge reply, but without
		/// server data. It then reports errcode -1, the value these replies treat as success, on
		/// the recharge route.
		/// </summary>
		public static void OnResponseChargeHandler()
		{
			PlayerDataManager.GetInstance().VersionData.Value.mailVersion++;
			EventHelper.OnRespone("connector.shopHandler.recharge",-1);
		}
	}
}
