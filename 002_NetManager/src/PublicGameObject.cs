using UnityEngine;

/// <summary>
/// The shared UI parent that popups (message boxes, tips, soldier info) are created under: the
/// scene object tagged "PublicPanel", the same node PanelManager.PublicParent uses. It is looked up
/// again once the cached one is destroyed with its scene.
/// </summary>
public static class PublicGameObject
{
    private static GameObject m_PublicGameObj;

    public static GameObject publicGameObj
    {
        get
        {
            if (m_PublicGameObj == null)
            {
                m_PublicGameObj = GameObject.FindWithTag("PublicPanel");
            }
            return m_PublicGameObj;
        }
    }
}
