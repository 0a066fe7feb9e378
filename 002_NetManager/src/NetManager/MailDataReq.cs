/*
 * Sends the mail-list and mail-claim requests for the current player and applies the server's
 * replies to local mail data. Each Send method builds a JsonObject keyed by the player GUID and
 * hands it to the net manager under a route name. The matching OnResponse method parses the event
 * value into a CommonResult and changes local data only when errcode equals NetErrorCode.Success.
 * Both responses then report the errcode through EventHelper.OnRespone, so listeners hear about
 * failures as well.
 */
using SimpleJson;

namespace NetManager
{
	public class MailDataReq
	{
		private const string KEY_GUID = "GUID";
		private const string KEY_MAIL_ID = "MAILID";
		private const string KEY_ISALL = "ISALL";

		public MailDataReq ()
		{
		}
		
		public static void SendRequestGetMailData()
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			ManagerHelper.GetNetManager().SendMessage("connector.mailHandler.getMailData",jsonData);
		}
		
		public static void OnResponseGetMailData(NetEventBase ev)
		{
			CommonResult<NetMailData> result = NetCommonTools.AnalysisData<NetMailData>(ev.eventValue);
			if(result.errcode == (int)NetErrorCode.Success)
			{
				// Clearing first makes the local list match the server's list exactly; an empty
				// Mails list leaves no mail behind.
				ManagerHelper.GetGameDataManager().ClearMailData();
				for(int i = 0;i < result.data.Mails.Count;i++)
				{
					ManagerHelper.GetGameDataManager().AddMailData(result.data.Mails[i]);
				}
			}

			EventHelper.OnRespone("connector.mailHandler.getMailData",result.errcode);
		}

		public static void SendRequestReceiveMail(int mailId)
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			jsonData [KEY_ISALL] = 0;
			jsonData[KEY_MAIL_ID] = mailId;
			
			ManagerHelper.GetNetManager().SendMessage("connector.mailHandler.receiveMail",jsonData);
		}

		public static void SendRequestReceiveAllMail()
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			jsonData [KEY_ISALL] = 1;
			// The claim-all form sends ISALL 1 with mail id -1 on the same route as a single
			// claim.
			jsonData[KEY_MAIL_ID] = -1;
			
			ManagerHelper.GetNetManager().SendMessage("connector.mailHandler.receiveMail",jsonData);
		}

		public static void OnResponseReciveMail(NetEventBase ev)
		{
			CommonResult<MailReveiveData> result = NetCommonTools.AnalysisData<MailReveiveData> (ev.eventValue);
			EventCustom evc = new EventCustom("connector.mailHandler.receiveMail");
			if(result.errcode == (int)NetErrorCode.Success)
			{
				for(int i = 0;i < result.data.Items.Count;i++)
				{
					PublicTools.AddCommonItem(result.data.Items[i]);
				}
				
				if(result.data.IsAll == 1)
				{
					ManagerHelper.GetGameDataManager().ClearMailData();
				}
				else
				{
					ManagerHelper.GetGameDataManager().RemoveMailData(result.data.MailId);
				}

				// mailVersion is set to the number of mails left, so five mails with one claimed
				// gives 4. IsAll and MailId go on the event only on success.
				PlayerDataManager.GetInstance().VersionData.Value.mailVersion = ManagerHelper.GetGameDataManager().GetMailDataList().Count;
				evc.SetInt("IsAll", result.data.IsAll);
				evc.SetInt("MailId", result.data.MailId);
			}
			EventHelper.OnRespone(evc,result.errcode);
		}
	}
}
