// Stand-in for NGUI (global namespace), with the game's own added members
// (UICenterOnChild.EventCenterChild, SpringPanel.MyPanelReturnEvent). Nothing is drawn: widgets
// hold what they are given, a tap (the player's "tap") reaches UIEventListener.onClick through the
// OnClick message, and tweens and springs move transforms over time as NGUI does.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
    public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
    public void MakePixelPerfect()
    {
    }
}

public class UISlider : MonoBehaviour
{
    public float sliderValue = 1f;
}

public class UIPanel : MonoBehaviour
{
    /// <summary>The clipped area: centre x, y, then width and height.</summary>
    public Vector4 clipRange;
}

/// <summary>Receives the messages of its object (a tap sends OnClick) and hands them to its delegates.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null)
            onClick(gameObject);
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
            listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

/// <summary>Lays its active children out in a row, cellWidth apart.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    public void Reposition()
    {
        int x = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
                continue;
            child.localPosition = new Vector3(cellWidth * x++, 0f, child.localPosition.z);
        }
    }
}

public class UIDraggablePanel : MonoBehaviour
{
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
    }
}

/// <summary>Springs its object's local position to target, then turns itself off.</summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void PanelReturn(Vector3 position);

    /// <summary>The game's own addition: raised when a spring reaches its target.</summary>
    public static event PanelReturn MyPanelReturnEvent;

    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, Time.unscaledDeltaTime * strength);
        if ((after - target).magnitude < 1f)
        {
            transform.localPosition = target;
            enabled = false;
            if (MyPanelReturnEvent != null)
                MyPanelReturnEvent(target);
            UICenterOnChild center = GetComponent<UICenterOnChild>();
            if (center != null)
                center.Recenter();
        }
        else
            transform.localPosition = after;
    }
}

/// <summary>Names the child nearest the panel's centre once the panel comes to rest.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void CenterChild(GameObject go);

    /// <summary>The game's own addition: raised with the child that the panel centred on.</summary>
    public static event CenterChild EventCenterChild;

    internal void Recenter()
    {
        Transform nearest = null;
        float best = float.MaxValue;
        foreach (Transform child in transform.GetComponentsInChildren<Transform>())
        {
            if (child.parent == null || child.parent.GetComponent<UIGrid>() == null)
                continue;
            float d = Mathf.Abs(child.localPosition.x + child.parent.localPosition.x + transform.localPosition.x);
            if (d < best)
            {
                best = d;
                nearest = child;
            }
        }
        if (nearest != null && EventCenterChild != null)
            EventCenterChild(nearest.gameObject);
    }
}

/// <summary>Moves a value from 'from' to 'to' over duration seconds of real time, then
/// sends callWhenFinished to eventReceiver and turns itself off.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    private float m_factor;

    public void Reset()
    {
        m_factor = 0f;
        Sample(0f);
    }

    protected abstract void Sample(float factor);

    void Update()
    {
        m_factor = duration > 0f ? Mathf.Clamp01(m_factor + Time.unscaledDeltaTime / duration) : 1f;
        Sample(m_factor);
        if (m_factor < 1f)
            return;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        enabled = false;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>NGUI's list.</summary>
public class BetterList<T>
{
    private readonly List<T> m_items = new List<T>();

    public void Add(T item)
    {
        m_items.Add(item);
    }

    public bool Remove(T item)
    {
        return m_items.Remove(item);
    }
}
