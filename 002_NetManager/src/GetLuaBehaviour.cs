/*
 * Gives static access to the LuaBehaviour on the same GameObject as the GetLuaBehaviour instance
 * that ran Awake most recently.
 */
using LuaFramework;
using UnityEngine;

public class GetLuaBehaviour : MonoBehaviour
{
    private static GetLuaBehaviour m_Instance = null;
    private static LuaBehaviour m_LuaInstance;

    private void Awake()
    {
        m_Instance = this;
    }

    /// <summary>
    /// Looks up the component on first read and caches it. An instance must have run Awake before
    /// this is read.
    /// </summary>
    public static LuaBehaviour LuaInstance
    {
        get
        {
            if (m_LuaInstance == null)
            {
                m_LuaInstance = m_Instance.GetComponent<LuaBehaviour>();
            }

            return m_LuaInstance;
        }
    }
}
