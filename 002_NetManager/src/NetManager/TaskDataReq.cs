/*
 * Sends the activity and daily-task requests, both list fetches and reward claims, and applies the
 * replies to PlayerDataManager, TaskActivityDataManager and TaskDataManager. Each Send method
 * sends the player GUID, plus a mission id under the KEYID key for claims. Each reply is parsed
 * into a CommonResult and applied only when errcode equals NetErrorCode.Success. Its errcode is
 * always reported through EventHelper.OnRespone.
 */
using SimpleJson;
using System.Collections.Generic;

namespace NetManager
{
	public class TaskDataReq
	{
		private const string KEY_GUID = "GUID";
		private const string KEY_MISSIONID = "KEYID";
		public TaskDataReq ()
		{
		}
		
		/// <summary>
		/// 请求活动列表数据
		/// </summary>
		public static void SendRequestActivity()
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			ManagerHelper.GetNetManager().SendMessage("connector.taskHandler.getActTaskData",jsonData);
		}
		
		public static void OnResponseActivityData(NetEventBase ev)
		{
			CommonResult<SeverActivityDataModel> result = NetCommonTools.AnalysisData<SeverActivityDataModel> (ev.eventValue);
			if(result.errcode == (int)NetErrorCode.Success)
			{
				// The activity reply replaces the current, finished and open activity lists as a
				// whole.
				PlayerDataManager.GetInstance().CurMissionData.SetValue(result.data.curMission);
				PlayerDataManager.GetInstance().FinishedData.SetValue(result.data.finished);
				PlayerDataManager.GetInstance().OpenActivityData.SetValue(result.data.openTask);
			}
			
			EventHelper.OnRespone("connector.taskHandler.getActTaskData",result.errcode);	
		}
		
		/// <summary>
		/// 请求完成活动
		/// </summary>
		/// <param name="mission">Mission.</param>
		public static void SendRequestActivityComplete(int mission)
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			jsonData[KEY_MISSIONID] = mission;
			ManagerHelper.GetNetManager().SendMessage("connector.taskHandler.getActTaskReward",jsonData);
		}
		
		public static void OnResponseActivityComplete(NetEventBase ev)
		{
			CommonResult<TaskSettleData> result = NetCommonTools.AnalysisData<TaskSettleData> (ev.eventValue);
			if(result.errcode == (int)NetErrorCode.Success)
			{
				// Reward items are granted before the mission is marked complete in
				// TaskActivityDataManager.
				List<CommonItem> ItemList = result.data.item;
				for(int i = 0;i < ItemList.Count;i++)
				{
					PublicTools.AddCommonItem(ItemList[i]);
				}		
				TaskActivityDataManager.GetInstance().ComPlete(result.data.missionId);
			}
			
			EventHelper.OnRespone("connector.taskHandler.getActTaskReward",result.errcode);
		}
		
		/// <summary>
		/// 请求每日任务数据刷新
		/// </summary>
		public static void SendRequestTask()
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			ManagerHelper.GetNetManager().SendMessage("connector.taskHandler.getTaskData",jsonData);
		}
		
		public static void OnResponseAllTaskData(NetEventBase ev)
		{
			CommonResult<SeverTaskDataModel> result = NetCommonTools.AnalysisData<SeverTaskDataModel> (ev.eventValue);
			if(result.errcode == (int)NetErrorCode.Success)
			{
				// All five task values are stored first. DataCollectionSystem and then
				// TaskDataManager are initialised only after the new data is in place.
				PlayerDataManager.GetInstance().TaskListData.SetValue(result.data.curMission);
				PlayerDataManager.GetInstance().endtaskData.SetValue(result.data.finished);
                PlayerDataManager.GetInstance().taskOther.SetValue(result.data.playerDatum);

                PlayerDataManager.GetInstance().normalData.SetValue(result.data.copiesInfo);
                PlayerDataManager.GetInstance().specialData.SetValue(result.data.sCopiesInfo);
                
                DataCollectionSystem.GetInstance().Init();
                TaskDataManager.GetInstance().init();
			}
			EventHelper.OnRespone("connector.taskHandler.getTaskData",result.errcode);
		}
		
		/// <summary>
		/// 请求完成每日任务
		/// </summary>
		/// <param name="mission">Mission.</param>
		public static void SendRequestTaskComplete(int mission)
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			jsonData[KEY_MISSIONID] = mission;
			ManagerHelper.GetNetManager().SendMessage("connector.taskHandler.getTaskReward",jsonData);
		}
		
		public static void OnResponseTaskComplete(NetEventBase ev)
		{
			CommonResult<TaskSettleData> result = NetCommonTools.AnalysisData<TaskSettleData> (ev.eventValue);
			// The event is created up front so it is reported on failure too, but TaskId is set on
			// it only on success.
			EventCustom evc = new EventCustom("connector.taskHandler.getTaskReward");
			if(result.errcode == (int)NetErrorCode.Success)
			{
				List<CommonItem> Items = result.data.item;
				for(int i = 0;i < Items.Count;i++)
				{
					PublicTools.AddCommonItem(Items[i]);
				}

                // Every entry in the current task list whose QuestId matches the claimed mission
                // gets State 2, not only the first. The id is then added to the completed tasks.
                for (int i = 0; i < TaskDataManager.GetInstance().m_currentTaskList.Count;i++ )
                {
                    var task = TaskDataManager.GetInstance().m_currentTaskList[i];
                    if (task.QuestId == result.data.missionId)
                    {
                        task.State = 2;
                    }
                }
                TaskDataManager.GetInstance().AddComPleTask(result.data.missionId);
				evc.SetInt("TaskId",result.data.missionId);
			}
			EventHelper.OnRespone(evc,result.errcode);
		}
	}
}
