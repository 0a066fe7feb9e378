/*
 * Shows a CopiesDB record's name with a leading dash in a label; Refresh stores the record and
 * redraws, and a null record leaves the label untouched.
 */
using UnityEngine;

public class CopiesInfo : MonoBehaviour {
	public UILabel m_CopiesName;
	public CopiesDB m_SpecialCopiesData;

	void Start () {}

	void Update () {}

	void Reset()
	{

	}

	public void Refresh(CopiesDB specialCopiesData) 
	{
		m_SpecialCopiesData = specialCopiesData;

		Reset ();

		UpdateInfo ();
	}

	void UpdateInfo()
	{
		if (m_SpecialCopiesData == null) {
			return;
		}
		
		if (m_CopiesName != null) {
			m_CopiesName.text = "-" + m_SpecialCopiesData.Name;
		}
	}
}
