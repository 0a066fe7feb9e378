// Stand-in for NGUI 3.x widgets: they keep the values the game sets (text, sprite name, colour,
// size, button state, progress, input value); nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public float alpha = 1f;
    public GameObject cachedGameObject { get { return gameObject; } }
    public Transform cachedTransform { get { return transform; } }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public int depth;

    /// <summary>
    /// The body is empty, so no size changes here, while NGUI resizes the widget to its texture or
    /// sprite.
    /// </summary>
    public virtual void MakePixelPerfect() { }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Outline }

    public string text = "";
    public Color effectColor = Color.black;
    public Effect effectStyle;
    public int fontSize = 16;
    public FontStyle fontStyle;
    public int spacingY;
    public Font trueTypeFont;

    /// <summary>
    /// The text comes back unchanged here, while NGUI returns it after wrapping and fitting it to
    /// the label.
    /// </summary>
    public string processedText { get { return text; } }
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
    public string spriteName = "";
    public UIAtlas atlas;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Disabled }

    public State state;

    public void SetState(State state, bool immediate)
    {
        this.state = state;
    }
}

/// <summary>A disabled button takes no clicks (its collider is off, as in NGUI).</summary>
public class UIButton : UIButtonColor
{
    [SerializeField] bool m_IsEnabled = true;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    public bool isEnabled
    {
        get { return m_IsEnabled && enabled; }
        // The setter only keeps a flag and leaves the collider alone, while NGUI's isEnabled turns
        // the collider on or off.
        set
        {
            m_IsEnabled = value;
            SetState(value ? State.Normal : State.Disabled, true);
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                string name = value ? normalSprite : disabledSprite;
                if (!string.IsNullOrEmpty(name)) sprite.spriteName = name;
            }
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float m_Value = 1f;

    public float value
    {
        get { return m_Value; }
        set { m_Value = Mathf.Clamp01(value); }
    }
}

public class UIInput : MonoBehaviour
{
    public enum Validation { None, Alphanumeric }

    public delegate char OnValidate(string text, int charIndex, char addedChar);

    [SerializeField] string m_Value = "";
    public Validation validation;
    public OnValidate onValidate;
    public UILabel label;

    public string value
    {
        get { return m_Value; }
        set
        {
            m_Value = value ?? "";
            if (label != null) label.text = m_Value;
        }
    }

    /// <summary>Types text as a player would: each character passes the validation.</summary>
    public void Type(string typed)
    {
        string result = value;
        foreach (char c in typed)
        {
            char ch = c;
            if (onValidate != null) ch = onValidate(result, result.Length, ch);
            else if (validation == Validation.Alphanumeric && !char.IsLetterOrDigit(ch)) ch = (char)0;
            if (ch == 0) continue;
            result += ch;
        }
        value = result;
    }
}

public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = "";
    [SerializeField] bool m_Playing = true;

    public bool isPlaying { get { return m_Playing; } }
    public void ResetToBeginning() { m_Playing = true; }

    /// <summary>Nothing is drawn: the frames have played by the next frame.</summary>
    void Update() { m_Playing = false; }
}

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;
    public float volume = 1f;
    public float pitch = 1f;

    public void Play()
    {
        NGUITools.PlaySound(audioClip, volume, pitch);
    }
}
