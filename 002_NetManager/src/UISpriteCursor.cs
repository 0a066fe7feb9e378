using UnityEngine;

/// <summary>
/// The sprite that follows a dragged soldier card: Set shows a head sprite on the scene's cursor,
/// Clear hides it. Without a cursor in the scene both do nothing.
/// </summary>
public class UISpriteCursor : MonoBehaviour
{
    private static UISpriteCursor m_Instance = null;
    private UISprite m_Sprite;

    void Awake()
    {
        m_Instance = this;
        m_Sprite = GetComponent<UISprite>();
        m_Sprite.enabled = false;
    }

    void OnDestroy()
    {
        if (m_Instance == this)
        {
            m_Instance = null;
        }
    }

    public static void Set(string spriteName)
    {
        if (m_Instance != null)
        {
            m_Instance.m_Sprite.spriteName = spriteName;
            m_Instance.m_Sprite.MakePixelPerfect();
            m_Instance.m_Sprite.enabled = true;
        }
    }

    public static void Clear()
    {
        if (m_Instance != null)
        {
            m_Instance.m_Sprite.enabled = false;
        }
    }
}
