/*
 * Fills a UIGrid with one CopiesInfo entry for each special copies record linked to a material id.
 * Refresh clears the grid, loads the entry prefab if needed, and looks up each linked id. It
 * instantiates an entry for every record found, then repositions the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;

public class FromSourceController : MonoBehaviour {
	public UIGrid m_Grid;

	/// <summary>
	/// The prefab is kept across refreshes, so later calls skip loading it.
	/// </summary>
	GameObject m_CopiesInfo;

	void Start () {}

	void Update () {}

	void Reset() {
		Util.ClearChild (m_Grid.transform);
		m_Grid.Reposition ();
	}

	public void Refresh(int materialId) 
	{
		Reset ();

		if (m_CopiesInfo == null) {
			m_CopiesInfo = Util.LoadModulePrefab("SpecialInstance","CopiesInfo");
		}
		
		List<int> specialCopiesId = SQLiteDataManager.GetInstance().GetSpecialCopiesIdList(materialId);
		for (int i=0; i<specialCopiesId.Count; i++) {

			CopiesDB specialCopiesData = SQLiteDataManager.GetInstance().GetCopiesDBData(specialCopiesId[i]);

			if (specialCopiesData != null) {

				// Layer and local transform are reset so the entry renders with the grid and sits
				// at its origin until Reposition lays it out.
				GameObject goCopiesInfo = GameObject.Instantiate (m_CopiesInfo) as GameObject;
				goCopiesInfo.layer = m_Grid.gameObject.layer;
				goCopiesInfo.transform.parent = m_Grid.gameObject.transform;
				goCopiesInfo.transform.localPosition = Vector3.zero;
				goCopiesInfo.transform.localRotation = Quaternion.identity;
				goCopiesInfo.transform.localScale = Vector3.one;
				goCopiesInfo.GetComponent<CopiesInfo> ().Refresh (specialCopiesData);
				m_Grid.AddChild(goCopiesInfo.transform);
			}
		}

		m_Grid.Reposition ();
	}
}
