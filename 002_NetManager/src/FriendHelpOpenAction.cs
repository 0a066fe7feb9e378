/*
 * Confirmation dialog that shows the help count as "current/max", e.g. "12/50". Create
 * instantiates the shared FriendHelpPanel under PublicGameObject.publicGameObj and stores the
 * callback. Either button calls the callback with true or false, then destroys the dialog.
 */
using UnityEngine;
using System;
/// <summary>
/// 好友帮助次数
/// </summary>
public class FriendHelpOpenAction : MonoBehaviour
{
    public UILabel helpNum;

    public Action<bool> eventCallback;

    public static FriendHelpOpenAction Create(int current, int MaxNum, Action<bool> eventCallback)
    {
        GameObject perfabObject = ManagerHelper.GetResManager().GetSharedGameObject("FriendHelpPanel");
        GameObject gameObject = PublicTools.NewGameObject(perfabObject, Vector3.zero, PublicGameObject.publicGameObj);
        FriendHelpOpenAction tip = gameObject.GetComponent<FriendHelpOpenAction>();
        tip.UpdateTip(current, MaxNum, eventCallback);

        return tip;
    }

    public void UpdateTip(int current, int MaxNum, Action<bool> eventCallback)
    {
        helpNum.text = current.ToString() + "/" + MaxNum.ToString();
        this.eventCallback = eventCallback;
    }

    public void OnConfirmButtonClick()
    {
        // A null callback is skipped, but the dialog is still destroyed.
        if (eventCallback != null)
            eventCallback(true);
        Destroy(gameObject);
    }

    public void OnCancelButtonClick()
    {
        if (eventCallback != null)
            eventCallback(false);
        Destroy(gameObject);
    }
}
