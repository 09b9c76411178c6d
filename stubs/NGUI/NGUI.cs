// Stand-in for NGUI: widgets hold their values (no rendering); tweens really move their value over
// game time and call onFinished at the end. A tap on a widget is the engine's "OnClick" message.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public class AnchorPoint
    {
        public float relative, absolute;
        public void Set(float relative, float absolute) { this.relative = relative; this.absolute = absolute; }
    }
    public Color color = Color.white;
    public int width = 100, height = 100, depth;
    public Pivot pivot = Pivot.Center;
    public AnchorPoint leftAnchor = new AnchorPoint(), rightAnchor = new AnchorPoint(), bottomAnchor = new AnchorPoint(), topAnchor = new AnchorPoint();
    public float alpha { get { return color.a; } set { color.a = value; } }
    /// <summary>
    /// Does nothing here; NGUI resizes the widget to its sprite's or texture's native size.
    /// </summary>
    public void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public enum Flip { Nothing, Horizontally, Vertically, Both }
    public enum AdvancedType { Invisible, Sliced, Tiled }
    public Type type;
    public Flip flip;
    public AdvancedType centerType = AdvancedType.Sliced;
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text = "";
    public NGUIText.Alignment alignment;
    public int spacingX, spacingY;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UISpriteData { public string name; public int width = 100, height = 100; }

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
    /// <summary>The atlas art is not in the repository: a sprite it lacks is a blank one of the default size.</summary>
    public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name) ?? new UISpriteData { name = name }; }
}

public class UIButton : MonoBehaviour { public string normalSprite, pressedSprite; public GameObject tweenTarget; }

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public bool useSortingOrder;
}

public class UIDragScrollView : MonoBehaviour { }

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;
    void OnClick() { if (onClick != null) onClick(gameObject); }
    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;
    public EventDelegate(Callback callback) { this.callback = callback; }
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        var d = new EventDelegate(callback);
        list.Add(d);
        return d;
    }
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.callback();
    }
}

/// <summary>Moves tweenFactor from 0 to 1 over duration seconds of unscaled time (NGUI's ignoreTimeScale).</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style = Style.Once;
    public float duration = 1f, delay;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public float tweenFactor;
    float direction = 1f, delayLeft;

    public void PlayForward() { Play(true); }
    public void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        enabled = true;
    }

    void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delayLeft > 0f) { delayLeft -= dt; return; }
        tweenFactor += duration > 0f ? direction * dt / duration : direction;
        bool finished = false;
        if (style == Style.Loop && tweenFactor > 1f) tweenFactor -= 1f;
        else if (style == Style.PingPong && (tweenFactor > 1f || tweenFactor < 0f))
        {
            tweenFactor = Mathf.Clamp01(tweenFactor);
            direction = -direction;
        }
        else if (tweenFactor > 1f || tweenFactor < 0f)
        {
            tweenFactor = Mathf.Clamp01(tweenFactor);
            finished = true;
        }
        Sample(tweenFactor);
        if (finished)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void Sample(float factor);

    protected static T Begin<T>(GameObject go, float duration, float delay) where T : UITweener
    {
        // onFinished is left as it was here, while NGUI's Begin clears it, so callbacks added for
        // an earlier run fire again.
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.style = Style.Once;
        tween.duration = duration;
        tween.delay = tween.delayLeft = delay;
        tween.tweenFactor = 0f;
        tween.direction = 1f;
        tween.enabled = true;
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
    protected override void Sample(float factor) { value = Vector3.LerpUnclamped(from, to, factor); }
    /// <summary>
    /// A duration of 0 finishes on the next Update here; NGUI's Begin applies the end value at once
    /// and disables the tween.
    /// </summary>
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale, float delay = 0f)
    {
        TweenScale t = Begin<TweenScale>(go, duration, delay);
        t.from = t.value; t.to = scale;
        return t;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
    protected override void Sample(float factor) { value = Vector3.LerpUnclamped(from, to, factor); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    float current = 1f;
    public float value
    {
        // Gives the last value this tween set, 1 on a new component, rather than the widget's or
        // panel's present alpha as NGUI reads it, so Begin starts from 1 here.
        get { return current; }
        set
        {
            current = value;
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.alpha = value;
            UIPanel p = GetComponent<UIPanel>();
            if (p != null) p.alpha = value;
        }
    }
    protected override void Sample(float factor) { value = from + (to - from) * factor; }
    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
    {
        TweenAlpha t = Begin<TweenAlpha>(go, duration, delay);
        t.from = t.value; t.to = alpha;
        return t;
    }
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
    public static void Destroy(Object obj) { if (obj != null) Object.Destroy(obj); }
    public static void DestroyChildren(Transform t)
    {
        foreach (Transform child in t) Object.Destroy(child.gameObject);
    }
    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        var child = new GameObject("Sprite");
        child.transform.SetParent(go.transform, false);
        UISprite sprite = child.AddComponent<UISprite>();
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        return sprite;
    }
}

public static class NGUIDebug
{
    public static void Log(params object[] objs) { Debug.Log(string.Join(", ", objs)); }
}

public static class RealTime
{
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
