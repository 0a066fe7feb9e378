/*
 * Fills the server selection panel with two slots for previously used servers and one ServerInfo
 * item per listed server under the grid. Items pass clicks on to LoginController.Refresh through
 * ServerDataNode, and OnClose only hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectServerController : MonoBehaviour
{
	
	public ServerDataNode m_LastServerID1;							//上次登录服务器1
	public ServerDataNode m_LastServerID2;							//上次登录服务器2
	public GameObject m_GridParent;									//grid 父类
	
	public List<ServerData> m_ServerDataList;
	
	void Start ()
	{
		int serverID = GameConfig.GetInstance().LastServerID1;
		// An id with no matching server gives null, which ServerDataNode.Refresh turns into a
		// blank slot.
		ServerData data = ServerDataManager.GetInstance().GetServerDataByID(serverID);
		m_LastServerID1.Refresh(data);

		int serverID2 = GameConfig.GetInstance().LastServerID2;
		ServerData data2 = ServerDataManager.GetInstance().GetServerDataByID(serverID2);
		m_LastServerID2.Refresh(data2);
		m_ServerDataList = ServerDataManager.GetInstance().ServerDataList;
		// The list is built in Start, which runs once, so reopening the panel with SetActive does
		// not add the items again.
		for (int i = 0; i < m_ServerDataList.Count; i++) {
						
			GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject ("ServerInfo");
			GameObject createObj = PublicTools.NewGameObject (prefab, Vector3.zero, m_GridParent);
			createObj.GetComponent<ServerDataNode> ().Refresh (m_ServerDataList [i]);

		}
		// 平滑
		m_GridParent.GetComponent<UIGrid> ().Reposition ();
	}
	
	public void OnClose ()
	{
		gameObject.SetActive(false);
	}
	
}
