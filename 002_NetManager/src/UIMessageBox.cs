/*
 * Shared popup component for messages, input fields, information panels and boss details. Most
 * static Show methods create a prefab under PublicGameObject.publicGameObj, take its UIMessageBox,
 * fill its labels and store a callback. Button handlers pass confirm or cancel plus the input text
 * to that callback, then destroy the popup. ShowInfoBox and the one-argument ShowErrorCodeBox go
 * through the control manager instead.
 */
using UnityEngine;


public class UIMessageBox : MonoBehaviour
{
    public UILabel contentLabel;
    public UIInput inputText;
    /// <summary>
    /// Stored by the Show methods; when it is null, NoticeResult does nothing.
    /// </summary>
    UIMessageBoxEvent eventCallback;
    public UISprite spriteContent;
    public UILabel lableTop;
    public UILabel lableBottom;

    public static void ShowMessageBox(string content, UIMessageBoxEvent callback = null)
    {
        GameObject prefab = ManagerHelper.GetResManager().GetSharedGameObject("UIMessageBox");
        GameObject go = PublicTools.NewGameObject(prefab, Vector3.zero, PublicGameObject.publicGameObj);
        UIMessageBox box = go.GetComponent<UIMessageBox>();
        // Without a callback, the one-argument Show also moves the confirm button to the Guide
        // layer while a guide step is running.
        if (callback == null) box.Show(content);
        else box.Show(content, callback);
    }

    public static void ShowInfoBox(string content)
    {
        ManagerHelper.GetControlManager().CreateCtrl(new object[] { "Shared", "MessageBox", content });
    }
    //show errorcode
    public static void ShowErrorCodeBox(int errorcode)
    {
        ErrorCodeDB errorCodeDb = ManagerHelper.GetDBDataManager().GetErrorCodeData(errorcode);
        // Fallback text used when no error-code row is found for the code.
        string errorContent = "未知错误";
        if (errorCodeDb != null)
        {
            errorContent = errorCodeDb.Message;
        }

        ManagerHelper.GetControlManager().CreateCtrl(new object[] { "Shared", "MessageBox", errorContent });
    }

    //show errorcode
    public static void ShowErrorCodeBox(int errorcode, UIMessageBoxEvent callback)
    {
        ErrorCodeDB errorCodeDb = ManagerHelper.GetDBDataManager().GetErrorCodeData(errorcode);
        string errorContent = "未知错误";
        if (errorCodeDb != null)
        {
            // With a callback, a found message gets an extra line about returning to the lobby; an
            // unknown code shows only the fallback text. It uses the InfoBox prefab.
            errorContent = errorCodeDb.Message + "\n点击返回大厅";
        }

        GameObject prefab = ManagerHelper.GetResManager().GetSharedGameObject("InfoBox");
        GameObject go = PublicTools.NewGameObject(prefab, Vector3.zero, PublicGameObject.publicGameObj);
        UIMessageBox box = go.GetComponent<UIMessageBox>();
        box.Show(errorContent, callback);
    }

    public static void ShowInputField(string content, UIMessageBoxEvent callback)
    {
        GameObject prefab = ManagerHelper.GetResManager().GetSharedGameObject("InputField");
        GameObject go = PublicTools.NewGameObject(prefab, Vector3.zero, PublicGameObject.publicGameObj);
        UIMessageBox box = go.GetComponent<UIMessageBox>();
        box.Show(content, callback);
    }

    public static void ShowInputFieldPlayerName(string content, UIMessageBoxEvent callback)
    {
        GameObject prefab = ManagerHelper.GetResManager().GetSharedGameObject("InputFieldPlayer");
        GameObject go = PublicTools.NewGameObject(prefab, Vector3.zero, PublicGameObject.publicGameObj);
        UIMessageBox box = go.GetComponent<UIMessageBox>();
        box.Show(content, callback);
    }

    public static void ShowInputGuideFieldPlayerName(string content, UIMessageBoxEvent callback)
    {
        GameObject prefab = ManagerHelper.GetResManager().GetSharedGameObject("GuideInputFieldPlayer");
        GameObject go = PublicTools.NewGameObject(prefab, Vector3.zero, PublicGameObject.publicGameObj);
        UIMessageBox box = go.GetComponent<UIMessageBox>();
        box.Show(content, callback);
    }

    public static void ShowInformation(int icon, string contentTop, string contentBottom, UIMessageBoxEvent callback)
    {
        GameObject prefab = ManagerHelper.GetResManager().GetSharedGameObject("Information");
        GameObject go = PublicTools.NewGameObject(prefab, Vector3.zero, PublicGameObject.publicGameObj);
        UIMessageBox box = go.GetComponent<UIMessageBox>();
        box.ShowInformationAction(icon, contentTop, contentBottom, callback);
    }

    public static void ShowBossHarmInfo(string content, UIMessageBoxEvent callback)
    {
        // Boss popups load their prefabs from the Lua behaviour instance rather than the resource
        // manager.
        GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject("BossHarmInfo");
        GameObject go = PublicTools.NewGameObject(prefab, Vector3.zero, PublicGameObject.publicGameObj);
        UIMessageBox box = go.GetComponent<UIMessageBox>();
        box.ShowBossModel(content, callback);
    }

    public static void ShowBossRewardInfo(string content, UIMessageBoxEvent callback)
    {
        GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject("BossRewardInfo");
        GameObject go = PublicTools.NewGameObject(prefab, Vector3.zero, PublicGameObject.publicGameObj);
        UIMessageBox box = go.GetComponent<UIMessageBox>();
        box.ShowBossModel(content, callback);
    }

    public static void ShowBossSkillInfo(string skill, string skillDesc, UIMessageBoxEvent callback)
    {
        GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject("BossSkillInfo");
        GameObject go = PublicTools.NewGameObject(prefab, Vector3.zero, PublicGameObject.publicGameObj);
        UIMessageBox box = go.GetComponent<UIMessageBox>();
        box.ShowBossSkill(skill, skillDesc, callback);
    }


    public void ErrorForGuide(string str)
    {
        lableBottom.text = str;
    }

    /// <summary>
    /// Popups without an input field report an empty string.
    /// </summary>
    public void OnConfirmButtonClick(GameObject go)
    {
        string text = string.Empty;
        if (inputText != null)
        {
            text = inputText.value;
        }
        
        NoticeResult(true, text);
        Close();
    }

    /// <summary>
    /// Reports confirm but leaves the popup open; ErrorForGuide can then write a message into the
    /// bottom label. This handler reads inputText without a null check.
    /// </summary>
    public void OnConfirmForGuideButtonClick(GameObject go)
    {
        NoticeResult(true, inputText.value);
    }


    public void OnRandomLabelClick(GameObject go)
    {
        // Fills the input with a generated name from the SQLite data manager.
        inputText.value = SQLiteDataManager.GetInstance().GetGiveNameResult();
    }


    public void OnCancelButtonClick(GameObject go)
    {
        string text = string.Empty;
        if (inputText != null)
        {
            text = inputText.value;
        }
        
        NoticeResult(false, text);
        Close();
    }


    /// <summary>
    /// Only stores the callback; content is not written to any label.
    /// </summary>
    public void ShowBossModel(string content, UIMessageBoxEvent callback)
    {
        eventCallback = callback;
    }


    public void ShowBossSkill(string skillName, string skillDesc, UIMessageBoxEvent callback)
    {
        lableTop.text = skillName;
        lableBottom.text = skillDesc;
        eventCallback = callback;
    }

    //显示消息盒  有回调
    public void Show(string content, UIMessageBoxEvent callback)
    {
        contentLabel.text = content;
        eventCallback = callback;
    }

    //显示消息 无回调
    public void Show(string content)
    {
        // A nonzero guide id moves MessageBox/ConfirmButton to the "Guide" layer, recursively,
        // when that child exists.
        if (GuideHelpManager.GetInstance().currentId != 0)
        {
            Transform trans = transform.FindChild("MessageBox").FindChild("ConfirmButton");
            if (trans != null)
            {
                PublicTools.ChangeLayersRecursively(trans, "Guide");
            }
        }
        contentLabel.text = content;
    }


    public void ShowInformationAction(int icon, string top, string bottom, UIMessageBoxEvent callback)
    {

        dealWithIcon(icon);
        lableTop.text = top;
        lableBottom.text = bottom;
        eventCallback = callback;
    }

    
    private void dealWithIcon(int icon)
    {
        string spriteStr = string.Empty;
        // Only icon 1 has a sprite; any other value sets an empty sprite name.
        switch (icon)
        {
            case 1:
                {
                    spriteStr = "Public_ask_01";
                    break;
                }
        }

        spriteContent.spriteName = spriteStr;
    }


    void Close()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Button handlers call this before Close, so the callback runs while the popup still exists.
    /// </summary>
    void NoticeResult(bool result, string text)
    {
        if (eventCallback == null)
            return;

        eventCallback(result, text);
    }

    /// <summary>
    /// result is true for confirm and false for cancel; inputText is empty when the popup has no
    /// input field.
    /// </summary>
    public delegate void UIMessageBoxEvent(bool result, string inputText);
}
