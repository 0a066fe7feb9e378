using UnityEngine;

public class VersionNode : MonoBehaviour
{
	public UILabel m_Version;

	// Use this for initialization
	void Start()
	{
		// Shows the local client version at startup; Refresh can overwrite it later.
		m_Version.text = GameConfig.GetInstance().LocalVersion.GetVersion();
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void Refresh(string version)
	{
		m_Version.text = version;
	}
}
