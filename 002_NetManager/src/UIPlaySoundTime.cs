/*
 * Plays an AudioClip through NGUITools on the NGUI event chosen by trigger, with a cooldown.
 * Update counts time while the component is not ready and sets mCanPlay once delayTime has passed.
 * A play clears mCanPlay, so the countdown starts again from zero. Example: with delayTime 3, the
 * first sound can play only after more than 3 seconds, and the next one more than 3 seconds after
 * that. Play() plays on demand under the same cooldown.
 */
using UnityEngine;

/// <summary>
/// Play an AudioClip on click.
/// </summary>

public class UIPlaySoundTime : MonoBehaviour
{
    public AudioClip audioClip;
    public Trigger trigger = Trigger.OnClick;
    public float delayTime = 3f;
    [Range(0f, 1f)]
    public float volume = 1f;
    [Range(0f, 2f)]
    public float pitch = 1f;

    private bool mIsOver = false;

    private bool mCanPlay = false;
    private float mLifeTime = 0f;

    private bool canPlay
    {
        get
        {
            if (!enabled)
                return false;

            UIButton btn = GetComponent<UIButton>();
            // A missing UIButton counts as enabled; a disabled button blocks the sound.
            return (btn == null || btn.isEnabled);
        }
    }

    private void Update()
    {
        // Counting stops while ready, so readiness lasts until some event uses it.
        if (mCanPlay)
            return;

        mLifeTime += Time.deltaTime;

        if (mLifeTime > delayTime)
        {
            mLifeTime = 0;
            mCanPlay = true;
        }
    }

    void OnEnable() { if (mCanPlay &&  trigger == Trigger.OnEnable)  NGUITools.PlaySound(audioClip, volume, pitch); }
    void OnDisable() { if (mCanPlay && trigger == Trigger.OnDisable) NGUITools.PlaySound(audioClip, volume, pitch); }
    void OnHover(bool isOver)
    {
        if (trigger == Trigger.OnMouseOver)
        {
            // A repeated hover event with the same state is ignored.
            if (mIsOver == isOver)
                return;
            mIsOver = isOver;
        }

        // OnMouseOut plays when isOver turns false; OnMouseOver plays when it turns true.
        if (mCanPlay && canPlay && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)))
        {
            NGUITools.PlaySound(audioClip, volume, pitch);
            mCanPlay = false;
        }
    }
    
    void OnPress(bool isPressed)
    {
        if (trigger == Trigger.OnPress)
        {
            if (mIsOver == isPressed)
                return;
            mIsOver = isPressed;
        }

        // The press state is tracked in mIsOver, so a repeated press event with the same state
        // returns early.
        if (mCanPlay && canPlay && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)))
        {
            NGUITools.PlaySound(audioClip, volume, pitch);
            mCanPlay = false;
        }
    }

    void OnClick() { 
       
        if (mCanPlay)
        {
            mCanPlay = false;
            if (canPlay && trigger == Trigger.OnClick)
                NGUITools.PlaySound(audioClip, volume, pitch);
        }
    }

    void OnSelect(bool isSelected)
    {
        if (mCanPlay && canPlay)
        {
            // On deselect, or on selection under the Controller scheme, the event is sent on as a
            // hover and readiness is cleared.
            if (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller)
            {
                OnHover(isSelected);
                mCanPlay = false;
            }
        }
    }

    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        Custom,
        OnEnable,
        OnDisable,
    }

    /// <summary>
    /// Play skips the trigger and the canPlay checks and obeys only the cooldown.
    /// </summary>
    public void Play()
    {
        if (mCanPlay)
        {
            mCanPlay = false;
            NGUITools.PlaySound(audioClip, volume, pitch);
        }
    }
}
