// Stand-in for the NGUI parts the game uses: UITweener with TweenPosition, TweenScale and
// TweenRotation (played in real time, as NGUI does by default), UIPopupList, EventDelegate,
// Localization (languages read from the header of Resources/Localization.csv) and NGUITools.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    /// <summary>
    /// This stub adds the callback again even when the list already holds it, unlike NGUI, which
    /// returns the entry it already has, so a callback added twice runs twice here.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        var del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    internal static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToList()) del.callback();
    }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;

    readonly List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor, waited, direction = 1f;

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

    /// <summary>Plays back towards from.</summary>
    public void PlayReverse()
    {
        direction = -1f;
        enabled = true;
    }

    protected abstract void OnUpdate(float factor);

    void Update()
    {
        float dt = Time.unscaledDeltaTime;
        if (waited < delay) { waited += dt; if (waited < delay) return; dt = waited - delay; }
        factor += (duration > 0 ? dt / duration : 1f) * direction;
        if (style == Style.Loop && factor > 1f) factor -= (float)Math.Floor(factor);
        else if (style == Style.PingPong && (factor > 1f || factor < 0f))
        {
            factor = factor > 1f ? 2f - factor : -factor;
            direction = -direction;
        }
        if (style == Style.Once && (factor > 1f || factor < 0f))
        {
            factor = Mathf.Clamp01(factor);
            OnUpdate(factor);
            enabled = false;
            EventDelegate.Execute(onFinished);
            return;
        }
        OnUpdate(factor);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float factor) { transform.localPosition = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void OnUpdate(float factor) { transform.localScale = from * (1f - factor) + to * factor; }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float factor) { transform.localEulerAngles = from * (1f - factor) + to * factor; }
}

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string selected;

    /// <summary>The chosen item; choosing another one runs onChange with current set to this list.</summary>
    public string value
    {
        get { return selected; }
        set
        {
            if (selected == value) return;
            selected = value;
            UIPopupList before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }
}

public static class Localization
{
    static string language_;

    static Localization() { Engine.resets.Add(() => language_ = null); }

    /// <summary>The languages named in the header row of Resources/Localization.csv, after its KEY column.</summary>
    public static string[] knownLanguages
    {
        get
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.csv");
            return File.Exists(file) ? File.ReadLines(file).First().Split(',').Skip(1).ToArray() : null;
        }
    }

    public static string language
    {
        get { return language_ ?? knownLanguages?.FirstOrDefault(); }
        // Setting the language here only stores the name and loads no strings, unlike NGUI, which
        // loads and selects that language's table and saves the choice in PlayerPrefs.
        set { language_ = value; }
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
