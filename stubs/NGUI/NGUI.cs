// Small replacement of the NGUI toolkit (not NGUI's code): the widgets, tweens and events that the
// scripts in src/ use, written from their calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
    Callback callback;

    public static void Add(List<EventDelegate> list, Callback callback)
    {
        list.Add(new EventDelegate { callback = callback });
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.callback();
    }
}

public class UIWidget : MonoBehaviour
{
    public int width = 100, height = 100;
    public Color color = Color.white;
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIPanel : MonoBehaviour
{
    public float width = 100f;
}

public class UIAtlas : MonoBehaviour
{
    public List<string> sprites = new List<string>();

    // The atlas's sprite of that name, or null.
    public string GetSprite(string name) { return sprites.Contains(name) ? name : null; }
}

public class UISlider : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] float mValue = 1f;

    // 0..1; a change runs onChange.
    public float value {
        get { return mValue; }
        set {
            float clamped = Math.Clamp(value, 0f, 1f);
            if (clamped != mValue) {
                mValue = clamped;
                EventDelegate.Execute(onChange);
            }
        }
    }
}

public class UIScrollBar : UISlider { }

// Moves localPosition between from and to over duration, frame by frame; onFinished runs on arrival.
public class TweenPosition : MonoBehaviour
{
    public Vector3 from, to;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    int direction;

    public void PlayForward() { direction = 1; }
    public void PlayReverse() { direction = -1; }

    void Update()
    {
        if (direction == 0) return;
        factor = Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
        transform.localPosition = new Vector3(from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor, from.z + (to.z - from.z) * factor);
        if (factor == (direction > 0 ? 1f : 0f)) {
            direction = 0;
            EventDelegate.Execute(onFinished);
        }
    }
}

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }
    public State state;
    public Color defaultColor = Color.white, hover = Color.white;
}

public class UIButton : UIButtonColor
{
    public bool isEnabled = true;
    public string normalSprite, hoverSprite, pressedSprite;
}

public class UIScrollView : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 50f;

    // Lays the live children out in a column.
    public void Reposition()
    {
        int row = 0;
        foreach (Transform child in transform) {
            if (!child.gameObject.dying) child.localPosition = new Vector3(0f, -cellHeight * row++, 0f);
        }
    }
}

// Relays the touch events that reach its object to the delegates set on it.
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick, onDoubleClick, onDragOver;
    public BoolDelegate onPress;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnDragOver() { if (onDragOver != null) onDragOver(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }
}

// The pad knob widget: the two sprites that smenaknopok sets.
public class UIKnob : MonoBehaviour
{
    public string playSprite, pauseSprite;
}
