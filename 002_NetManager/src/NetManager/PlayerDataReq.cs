/*
 * Sends player profile requests (head, country, nickname) and code redemption, each as a
 * JsonObject holding the player GUID sent on its own route. The replies are parsed as
 * CommonResultData, and their errcode is always reported through EventHelper.OnRespone on the same
 * route. Only the nickname reply changes local data. The requested name is held in _name between
 * request and reply, because the reply is not read for a name.
 */
using SimpleJson;

namespace NetManager
{
	public class PlayerDataReq
	{
		private const string KEY_GUID = "GUID";
		private const string KEY_NICK = "NICK";
		private const string KEY_HEADID = "HEADID";
		private const string KEY_CDK = "CDK";
		private const string KEY_PLATFORM = "PLATFORM";
		private const string KEY_COUNTRY = "COUNTRY";
		public PlayerDataReq ()
		{
		}
		
		/// <summary>
		/// Name from the latest rename request. It is applied and cleared only on a successful
		/// reply, so after a failure it keeps its value until the next request overwrites it.
		/// </summary>
		private static string _name = string.Empty;
		
		/// <summary>
		/// 设置英雄头像
		/// </summary>
		/// <param name="headId">The head id.</param>
		public static void SendRequestPlayerHeadData(int headId)
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			jsonData[KEY_HEADID] = headId;
			ManagerHelper.GetNetManager().SendMessage("connector.playerHandler.resetHead",jsonData);
		}
		
		public static void OnResponsePlayerHeadData(NetEventBase ev)
		{
			// The head id is not applied locally here; listeners only get the errcode.
			CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData> (ev.eventValue);
			
			EventHelper.OnRespone("connector.playerHandler.resetHead",result.errcode);
		}
		
		/// <summary>
		/// 设置国籍
		/// </summary>
		/// <param name="country">COUNTRY.</param>
		public static void SendRequestPlayerCountryData(int country)
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			jsonData[KEY_COUNTRY] = country;
			
			ManagerHelper.GetNetManager().SendMessage("connector.playerHandler.resetCountry",jsonData);
		}
		
		public static void OnResponsePlayerCountryData(NetEventBase ev)
		{
			// Nothing is applied locally on success; only the errcode reaches listeners.
			CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData> (ev.eventValue);
			if(result.errcode == (int)NetErrorCode.Success)
			{
			}
			
			EventHelper.OnRespone("connector.playerHandler.resetCountry",result.errcode);
		}
		
		/// <summary>
		/// 玩家改名
		/// </summary>
		/// <param name="name">昵称.</param>
		public static void SendRequestPlayerNameData(string name)
		{
			_name = name;
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			jsonData[KEY_NICK] = name;
			
			ManagerHelper.GetNetManager().SendMessage("connector.playerHandler.resetNick",jsonData);
		}
		
		public static void OnResponsePlayerNameData(NetEventBase ev)
		{
			CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData> (ev.eventValue);
			if(result.errcode == (int)NetErrorCode.Success)
			{
				PlayerDataManager.GetInstance().SetPlayerNameInfo(_name);
				_name = string.Empty;
			}
			
			EventHelper.OnRespone("connector.playerHandler.resetNick",result.errcode);
		}
		
		/// <summary>
		/// 玩家请求兑换
		/// </summary>
		/// <param name="cdk">Cdk.</param>
		public static void SendRequestCDKData(string cdk)
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			jsonData[KEY_CDK] = cdk;
			// The redemption code is sent with PLATFORM set to 0.
			jsonData[KEY_PLATFORM] = 0;
            jsonData[KEY_PLATFORM] = 0;
			
			ManagerHelper.GetNetManager().SendMessage("connector.activityHandler.getCDKReward",jsonData);
		}
		
		public static void OnResponseCDKData(NetEventBase ev)
		{
			// As with the country reply, a successful redemption changes no local data here;
			// listeners only get the errcode.
			CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData> (ev.eventValue);
			if(result.errcode == (int)NetErrorCode.Success)
			{
			}
			
			EventHelper.OnRespone("connector.activityHandler.getCDKReward",result.errcode);
		}
	}
}
