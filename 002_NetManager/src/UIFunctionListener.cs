/*
 * Holds an optional parameterless callback, and OnClick calls it only when one has been assigned.
 */
using UnityEngine;
using System;

public class UIFunctionListener
{
    public System.Action onClick = null;

    public static UIFunctionListener Create()
    {
        UIFunctionListener pUIListener = new UIFunctionListener();
        if (null != pUIListener)
        {
            return pUIListener;
        }

        return null;
    }

    public void OnClick()
    {
        if (null != onClick)
        {
            onClick();
        }
    }
}
