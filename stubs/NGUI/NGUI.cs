// Stand-in for the NGUI interface library: labels, sliders, checkboxes, panels, button messages and tweens.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}

/// <summary>
/// Empty here; NGUI's UIPanel gathers and draws the widgets under it.
/// </summary>
public class UIPanel : MonoBehaviour
{
}

public class UISlider : MonoBehaviour
{
    public float sliderValue;
    public GameObject eventReceiver;
    public string functionName = string.Empty;

    // A user drags the thumb to this value.
    public void Drag(float value)
    {
        sliderValue = value;
        if (eventReceiver != null && functionName.Length > 0)
        {
            eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class UICheckbox : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = string.Empty;
    [SerializeField] bool checkedValue;

    public bool isChecked
    {
        get { return checkedValue; }
        set
        {
            if (checkedValue == value)
            {
                return;
            }
            checkedValue = value;
            if (eventReceiver != null && functionName.Length > 0)
            {
                eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName = string.Empty;

    /// <summary>
    /// Only a click sends here; NGUI's UIButtonMessage can also fire on hover, press, release or
    /// double click, and can include the target's children.
    /// </summary>
    void OnClick()
    {
        GameObject receiver = target != null ? target : gameObject;
        if (functionName.Length > 0)
        {
            receiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
    }

    public float delay;
    public float duration = 1f;
    public Style style = Style.Once;
    public Method method = Method.Linear;
    public GameObject eventReceiver;
    public string callWhenFinished = string.Empty;

    float factor;
    float direction = 1f;
    float delayLeft = -1f;

    public void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        delayLeft = delay;
        enabled = true;
    }

    public void Reset()
    {
        factor = direction > 0f ? 0f : 1f;
        Sample(factor);
    }

    void Update()
    {
        if (delayLeft < 0f)
        {
            delayLeft = delay;
        }
        if (delayLeft > 0f)
        {
            delayLeft -= Time.deltaTime;
            return;
        }
        factor += direction * (duration > 0f ? Time.deltaTime / duration : 1f);
        bool finished = factor >= 1f || factor <= 0f;
        if (finished && style == Style.Loop)
        {
            factor = direction > 0f ? 0f : 1f;
            finished = false;
        }
        else if (finished && style == Style.PingPong)
        {
            factor = Mathf.Clamp01(factor);
            direction = -direction;
            finished = false;
        }
        factor = Mathf.Clamp01(factor);
        Sample(factor);
        if (finished)
        {
            delayLeft = -1f;
            enabled = false;
            if (eventReceiver != null && callWhenFinished.Length > 0)
            {
                eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void Sample(float f)
    {
        if (method == Method.EaseIn)
        {
            f = f * f;
        }
        else if (method == Method.EaseOut)
        {
            f = 1f - (1f - f) * (1f - f);
        }
        else if (method == Method.EaseInOut)
        {
            f = f * f * (3f - 2f * f);
        }
        OnUpdate(f);
    }

    protected abstract void OnUpdate(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f)
    {
        transform.localPosition = Vector3.Lerp(from, to, f);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float f)
    {
        transform.localScale = Vector3.Lerp(from, to, f);
    }
}

public class TweenColor : UITweener
{
    /// <summary>
    /// Changes nothing here; NGUI's TweenColor sets the color of the widget, light or material on
    /// its object.
    /// </summary>
    protected override void OnUpdate(float f)
    {
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
