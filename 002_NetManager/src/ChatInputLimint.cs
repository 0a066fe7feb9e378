using UnityEngine;

public class ChatInputLimint: MonoBehaviour
{
    /// <summary>
    /// 输入框
    /// </summary>
    public UIInput input;
    /// <summary>
    /// 输入限制字符长度
    /// </summary>
    public int characterLimit;
    /// <summary>
    /// 部分中文标点符号
    /// </summary>
    private char[] chars = new char[] {'，','。','、','！'};


    void Awake()
    {
        //设置输入回调函数
        input.onValidate = OnInputValidate;
    }

    /// <summary>
    /// 限制输入的字符
    /// 输入框中只能是数字、英文、汉字，限制的长度自定义。
    /// </summary>
    /// <param name="text">在输入框中的文本</param>
    /// <param name="charIndex">字符位置</param>
    /// <param name="addedChar">用户输入框中添加的字符</param>
    /// <returns>true，字符被添加到输入框的最后，输入框内容更新，否则被返回的字符将被取消掉</returns>
    private char OnInputValidate(string text, int charIndex, char addedChar)
    {
        //如果已经到达限制长度，则返回字符串结束符
        if ((characterLimit > 0 &&  LuaFramework.LuaHelper.getStringLength(text) >= characterLimit))
        {
            // NGUI drops a returned char 0, so the character is rejected once the measured length
            // reaches the limit; a limit of 0 or less disables the check.
            return (char)0;
        }
        //汉字                          
        if (addedChar >= 0x4e00 && addedChar <= 0x9fa5)
        {
            return addedChar;
        }
        //数字和英文 
        if (addedChar >= 0x20 && addedChar <= 0x007E)
        {
            return addedChar;
        }
        //特殊标点符号
        if (System.Array.IndexOf(chars, addedChar) > -1)
        {
            return addedChar;
        }
        //不符合则返回字符串结束符
        return (char)0;
    }
}
