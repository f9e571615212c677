// Stand-in for NGUI: the widgets, buttons, toggles, slider and tweens that the game's scripts use.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UISlider : MonoBehaviour
{
    public float value;
}

/// <summary>
/// A target and a method name, with an optional argument that is passed to a method taking one.
/// </summary>
[Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    public UnityEngine.Object argument;

    public EventDelegate(MonoBehaviour target, string methodName, UnityEngine.Object argument = null)
    {
        this.target = target;
        this.methodName = methodName;
        this.argument = argument;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate e in list.ToArray())
        {
            MethodInfo method = e.target.GetType().GetMethod(e.methodName);
            method.Invoke(e.target, method.GetParameters().Length == 0 ? null : new object[] { e.argument });
        }
    }

    /// <summary>
    /// A widget takes clicks while its object is active, its component enabled and its collider, if
    /// it has one, enabled.
    /// </summary>
    public static bool Clickable(MonoBehaviour widget)
    {
        Collider collider = widget.GetComponent<Collider>();
        return widget.enabled && widget.gameObject.activeInHierarchy && (collider == null || collider.enabled);
    }
}

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public State state;
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public void OnClick()
    {
        if (EventDelegate.Clickable(this))
        {
            EventDelegate.Execute(onClick);
        }
    }
}

/// <summary>
/// Turning one toggle of a group on turns the others of its group off; each change runs onChange.
/// </summary>
public class UIToggle : MonoBehaviour
{
    private static readonly List<UIToggle> list = new List<UIToggle>();
    private bool state;

    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool value
    {
        get { return state; }
        set
        {
            if (state == value)
            {
                return;
            }
            if (value && group != 0)
            {
                foreach (UIToggle other in list.ToArray())
                {
                    if (other != this && other.group == group)
                    {
                        other.value = false;
                    }
                }
            }
            state = value;
            EventDelegate.Execute(onChange);
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    /// <summary>
    /// A grouped toggle stays on when clicked again.
    /// </summary>
    public void OnClick()
    {
        if (EventDelegate.Clickable(this))
        {
            value = group == 0 ? !value : true;
        }
    }
}

/// <summary>
/// Plays from 'from' to 'to' over duration; like an enabled NGUI tween it plays forward once it
/// starts.
/// </summary>
public class UITweener : MonoBehaviour
{
    private float factor;
    private int direction;

    public float duration = 1f;

    void Start()
    {
        if (direction == 0)
        {
            direction = 1;
        }
    }

    void Update()
    {
        if (direction == 0)
        {
            return;
        }
        factor = Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
        Sample(factor);
        if (factor == 0f || factor == 1f)
        {
            direction = 0;
        }
    }

    protected virtual void Sample(float f)
    {
    }

    public void PlayForward()
    {
        direction = 1;
    }

    public void PlayReverse()
    {
        direction = -1;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f)
    {
        transform.localPosition = Vector3.Lerp(from, to, f);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float f)
    {
        GetComponent<UIWidget>().alpha = from + (to - from) * f;
    }
}
