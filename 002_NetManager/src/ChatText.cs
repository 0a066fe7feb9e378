/*
 * Shows a chat message in which "#e" followed by three digits marks an emoticon. Each code is
 * replaced by seven spaces in the label, and a sprite child is placed over the gap. SetText
 * removes the previous sprites and sets the text. If a code is present, it loads NGUIText's shared
 * static settings with this label's font and textFieldWidth, then lets CalculateExpressionPos
 * rewrite the text and collect each emoticon's x, line and id. Sprites are then spawned from those
 * positions, the spaced text is written back, and NGUIText is reset to defaults.
 * CalculateExpressionPos measures text with CalculatePrintedSize, which walks glyph widths and
 * wraps at NGUIText.regionWidth. Because NGUIText is static, SetNGUIText must run before any
 * measuring and ResetNGUIText after it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class ChatText : MonoBehaviour
{
    /// <summary>
    /// 文本组件
    /// </summary>
    public UILabel label;
    /// <summary>
    /// Wrap width: SetNGUIText copies it into NGUIText.rectWidth and regionWidth, and
    /// CalculateExpressionPos compares measured widths against it.
    /// </summary>
    public int textFieldWidth;
    /// <summary>
    /// 表情暂定等宽 输入宽度（长宽一样）
    /// </summary>
    public int emojiWidth;
    /// <summary>
    /// Instantiated once per emoticon as a child of this object; it must carry a UISprite.
    /// </summary>
    public GameObject prefab;

    /// <summary>
    /// 设置坐标，避免着色器影响，坐标和girdLayout或table一致
    /// </summary>
    public int offsetX;
    /// <summary>
    /// 存储排序后的行文本
    /// </summary>
    List<string> lineList = new List<string>();
    /// <summary>
    /// 假设替换##e001
    /// </summary>
    private string space = "       ";
    /// <summary>
    /// 表情组件坐标
    /// </summary>
    private List<Vector3> expPosList = new List<Vector3>();
    /// <summary>
    /// 检查哪一行有表情
    /// </summary>
    Dictionary<int, bool> expInLine = new Dictionary<int, bool>();


    /// <summary>
    /// Matches "#e" and three digits anywhere in the text. It only decides whether emoticon
    /// handling runs; CalculateExpressionPos does its own character scan.
    /// </summary>
    Regex regex = new Regex("#e\\d\\d\\d");
    void Start()
    {

    }

    void Update()
    {

    }
    /// <summary>
    /// 发送时调用一次聊天调用此方法
    /// </summary>
    /// <param name="value"></param>
    public void SetText(string value)
    {
        //清空所有
        List<GameObject> children = new List<GameObject>();
        // Every child is collected first and then destroyed, so each child of this transform is
        // treated as a sprite from an earlier message and removed.
        for (int i = 0; i < transform.childCount; i++)
        {
            children.Add(transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < children.Count; i++)
        {
            GameObject.Destroy(children[i]);
        }

        label.text = value;
        //替换后重新计算坐标
        if (regex.IsMatch(value))
        {
            // The work is done on the label's processedText, and the rewritten string is assigned
            // back to the label after the sprites are placed.
            string newStr = label.processedText;
            // Must come before CalculateExpressionPos, because CalculatePrintedSize reads
            // NGUIText's font and region width.
            SetNGUIText();
            //返回newStr预处理后的text
            CalculateExpressionPos(ref newStr);
            //设置文本块间距
            label.spacingY = 8;
            // In each entry, x is the text width before the emoticon, y is its line index and z
            // carries the emoticon id.
            for (int i = 0, icount = expPosList.Count; i < icount; i++)
            {
                Vector3 pos = expPosList[i];
                //是否有换行
                if (pos.y > 0)
                {
                    // Line spacing becomes 15 as soon as any emoticon lies past the first line;
                    // otherwise it stays 8.
                    label.spacingY = 15;
                }
                GameObject go = NGUITools.AddChild(gameObject, prefab);
                UISprite sprite = go.GetComponent<UISprite>();
                // The id was parsed as an integer, so "#e012" gives the sprite "Chat_biaoqing_12".
                sprite.spriteName = "Chat_biaoqing_" + (int)pos.z;
                pos.z = 0;
                //替换表情向后移一个半表情长宽
                pos.x = pos.x + emojiWidth / 2f;
                pos.y = pos.y * -35;
                go.transform.localPosition = pos;
            }
            // The label receives the spaced text, so each sprite covers seven blank characters.
            label.text = newStr;
            expPosList.Clear();
            // NGUIText is static and shared, so the measuring settings are put back to defaults
            // here.
            ResetNGUIText();
        }
    }
    /// <summary>
    /// 对NGUITest文件暂时赋值
    /// 更改NGUITest后文本宽度属性
    /// </summary>
    private void SetNGUIText()
    {
        // The height is set very large so only the width can force a wrap, and regionWidth matches
        // rectWidth so CalculatePrintedSize wraps at textFieldWidth.
        NGUIText.rectWidth = textFieldWidth;
        NGUIText.rectHeight = 1000000;
        NGUIText.regionWidth = NGUIText.rectWidth;
        NGUIText.regionHeight = NGUIText.rectHeight;
        NGUIText.dynamicFont = label.trueTypeFont;

        NGUIText.useSymbols = false;
        NGUIText.fontSize = label.fontSize;
        NGUIText.fontStyle = label.fontStyle;
        NGUIText.fontScale = 1;
        // Recomputes NGUIText's derived values from the settings just assigned, before any
        // measuring.
        NGUIText.Update(false);
    }
    /// <summary>
    /// 对NGUIText文件赋默认值
    /// </summary>
    private void ResetNGUIText()
    {
        NGUIText.rectWidth = 1000000;
        NGUIText.rectHeight = 1000000;
        NGUIText.regionWidth = NGUIText.rectWidth;
        NGUIText.regionHeight = NGUIText.rectHeight;
        NGUIText.dynamicFont = null;

        NGUIText.useSymbols = false;
        NGUIText.fontSize = 16;
        NGUIText.fontStyle = FontStyle.Normal;
        NGUIText.fontScale = 1;
    }

    /// <summary>
    /// 最终返回text替换后的text，主要功能是检查text，计算表情坐标和拆分新的文本行
    /// </summary>
    /// <param name="text"></param>
    protected void CalculateExpressionPos(ref string text)
    {
        // lineList is emptied at the start of every call and filled with the split lines.
        lineList.Clear();
        //这是第几次拆分行
        int splitCount = 0;
        //存被替换##eXXX后的实际textWidth
        float textWidth = 0;
        //存被拆分过行的起始位置
        int startIndex = 0;
        //存被拆分的新行文本
        string newLine = string.Empty;
        //字符数组长度，这个值后面可能会变
        for (int i = 0, count = text.Length; i < count; i++)
        {
            //实际截取长度小于总长度则赋值
            if (text[i] == '#' && i + 4 < count && text[i + 1] == 'e')
            {
                // The check i + 4 < count guarantees that all five characters of "#eNNN" exist
                // before the three digits are cut out.
                string numStr = text.Substring(i + 2, 3);
                int emojiId = 0;
                //存x,y坐标和被替换后的表情序列
                Vector3 emojiPos = Vector3.zero;
                // A non-numeric code such as "#eab1" is left in the text, and its id stays 0, so
                // no sprite is added for it.
                if (int.TryParse(numStr, out emojiId))
                {
                    //转换后##eXXX的startWidth
                    float startWidth = 0;
                    // Five characters become seven, so the text grows by two and count is
                    // refreshed to keep the loop covering it. For example, "hi#e012" (length 7)
                    // becomes "hi" followed by seven spaces (length 9).
                    text = text.Remove(i, 5);
                    text = text.Insert(i, space);
                    count = text.Length;
                    //计算从startIndex到当前循环坐标的字符的text宽度  这个宽度该行宽度
                    Vector2 lineV = CalculatePrintedSize(text.Substring(startIndex, i - startIndex));
                    textWidth = lineV.x;
                    //替换表情后文字宽度大于文字可以显示宽度则拆分
                    if (textWidth > textFieldWidth)
                    {
                        newLine = text.Substring(startIndex, i - startIndex + 1);
                        lineList.Add(newLine);

                        startWidth = textWidth;
                        startIndex = i + space.Length;
                        // x is the measured width less offsetX, and y is the wrap count that
                        // CalculatePrintedSize reports for that segment.
                        emojiPos.x = startWidth - offsetX;
                        emojiPos.y = lineV.y;
                        emojiPos.z = emojiId;

                        splitCount++;
                    }
                    else
                    {
                        startWidth = textWidth;
                        emojiPos.x = startWidth - offsetX;
                        emojiPos.y = lineV.y;
                        emojiPos.z = emojiId;
                    }
                }
                // "#e000" still becomes spaces but adds no emoticon, because emojiId is 0.
                if (emojiId != 0)
                {
                    expPosList.Add(emojiPos);
                }
                //该行有表情 记录
                if (!expInLine.ContainsKey(splitCount))
                {
                    expInLine.Add(splitCount, true);
                }
            }
            else
            {
                //非表情字符处理逻辑
                //如果长度减下来小0 跳过本次循环，接着自增
                if (i - startIndex < 0)
                {
                    continue;
                }
                // Unlike the emoticon branch, this measures from the start of the whole text
                // rather than from startIndex.
                Vector2 printedSize = CalculatePrintedSize(text.Substring(0, i));
                float width = printedSize.x;
                if (width > textFieldWidth)
                {
                    newLine = text.Substring(startIndex, i - startIndex + 1);
                    lineList.Add(newLine);
                    //下次截取起始位置为i+1，下次循环从i+1

                    startIndex = i + 1;
                    splitCount++;
                }
                //循环到最后一行时，把从起始为止到最后一行的字符串加到List中
                if (i == count - 1)
                {
                    //最后一行如没有类似空格字符是text.Length-startIndex
                    //如果结尾没有空格减1是为了不让起始位置和当前循环坐标一样少一个字符
                    if (i - startIndex < 0)
                    {
                        continue;
                    }
                    newLine = text.Substring(startIndex, i - startIndex + 1);
                    lineList.Add(newLine);
                }
            }
        }
    }

    /// <summary>
    /// 计算文本的尺寸，以参考矩形区域内的字体单位表示
    /// 克隆函数源码
    /// 用于判断text最终的实际宽度
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public Vector2 CalculatePrintedSize(string text)
    {
        // Returns the width of the last line and a zero-based line count, so text that fits on one
        // line gives y = 0.
        Vector2 v = Vector2.zero;

        if (!string.IsNullOrEmpty(text))
        {
            // When NGUIText.encoding is on, markup symbols are stripped first so they add no
            // width.
            if (NGUIText.encoding) text = NGUIText.StripSymbols(text);
			NGUIText.Prepare(text);

            float x = 0f;
            float y = 0f;

            int textLength = text.Length;
            int textPrevChar = 0;
            int cur = 0;

            for (int i = 0; i < textLength; ++i)
            {
                cur = text[i];

                // A newline starts a new line at x = 0, and other control characters below space
                // are ignored.
                if (cur == '\n')
                {
                    x = 0f;
                    y++;
                    continue;
                }
                if (cur < ' ') continue;

                BMSymbol symbol = NGUIText.useSymbols ? NGUIText.GetSymbol(text, i, textLength) : null;

                if (symbol == null)
                {
                    float glyphWidth = NGUIText.GetGlyphWidth(cur, textPrevChar);

                    if (glyphWidth != 0f)
                    {
                        glyphWidth += NGUIText.finalSpacingX;
                        // When the rounded x plus the glyph would pass regionWidth, the glyph
                        // starts the next line and x restarts at its width.
                        if (Mathf.RoundToInt(x + glyphWidth) > NGUIText.regionWidth)
                        {
                            x = glyphWidth;
                            y++;
                        }
                        else x += glyphWidth;
                        textPrevChar = cur;
                    }
                }
                else
                {
                    float symbolWidth;
                    symbolWidth = NGUIText.finalSpacingX + symbol.advance * NGUIText.fontScale;

                    if (Mathf.RoundToInt(x + symbolWidth) > NGUIText.regionWidth)
                    {
                        x = symbolWidth;
                        y++;
                    }
                    else x += symbolWidth;
                    // A symbol covers several characters, so the index skips the rest of its
                    // sequence.
                    i += symbol.sequence.Length - 1;
                    textPrevChar = 0;
                }
            }
            // Spacing is added after every glyph, so one spacing is taken back for the last one.
            v.x = x - NGUIText.finalSpacingX;
            v.y = y;
		}
		return v;
	}
}
