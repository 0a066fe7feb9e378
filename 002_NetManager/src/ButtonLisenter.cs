using UnityEngine;

/// <summary>
/// Click hook that Lua puts on a button (LuaHelper.AddButtonLisenter): NGUI's OnClick calls onClick.
/// </summary>
public class ButtonLisenter : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
