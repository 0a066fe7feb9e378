/*
 * Displays one server's name and state icon and, when clicked, makes that server LoginController's
 * selection.
 */
using UnityEngine;

public class ServerDataNode : MonoBehaviour
{
	public UILabel m_ServerName;
	public UISprite m_ServerState;
	public bool m_OnClickSelf = true;
	private ServerData m_ServerData;

	// Use this for initialization
	void Start ()
	{
	}

	private void Reset ()
	{
		m_ServerName.text = string.Empty;
		m_ServerState.spriteName = string.Empty;
	}

	public void Refresh (ServerData serverData)
	{
		Reset ();
		m_ServerData = serverData;
		UpdateInfo ();
	}

	private void UpdateInfo ()
	{
		if (m_ServerData == null) {
			return;
		}
		m_ServerName.text = m_ServerData.Name;

		// Hot and Maintain have their own icons; every other state uses "Login_7".
		if (m_ServerData.State == ServerState.Hot) {
			m_ServerState.spriteName = "Login_6";
		} else if (m_ServerData.State == ServerState.Maintain) {
			m_ServerState.spriteName = "Login_8";
		} else {
			m_ServerState.spriteName = "Login_7";
		}
	}


	/// <summary>
	/// Invoked by NGUI's click message. The click is ignored when m_OnClickSelf is false, no data
	/// is bound, or the server is under maintenance.
	/// </summary>
	private void OnClick ()
	{
		if (m_OnClickSelf && m_ServerData != null && m_ServerData.State != ServerState.Maintain) {
			LoginController.Instance.Refresh (m_ServerData);
		}
	}
}
