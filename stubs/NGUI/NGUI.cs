// Stand-in for the NGUI library (not the real one): the widgets, tweens and callbacks that the
// game's scripts use. Nothing is drawn; the player prints the texts and sprites.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; }
public class UISprite : MonoBehaviour { public string spriteName; }
public class UIAtlas { }

public class UIButton : MonoBehaviour
{
    public string normalSprite;
    public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class EventDelegate
{
    public delegate void Callback();
    public Callback callback;

    public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate { callback = callback }); }
    public static void Remove(List<EventDelegate> list, Callback callback) { list.RemoveAll(d => d.callback == callback); }
    // The callbacks may change the list while it runs.
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.callback();
    }
}

// Plays while enabled, from where it is towards the end of its direction; there it disables
// itself and runs onFinished.
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    public float tweenFactor;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    int direction = 1;

    public void PlayForward() { direction = 1; enabled = true; }
    public void PlayReverse() { direction = -1; enabled = true; }
    protected abstract void Apply(float factor);

    protected void Update()
    {
        tweenFactor = Math.Clamp(tweenFactor + direction * Time.deltaTime / duration, 0, 1);
        Apply(tweenFactor);
        if (tweenFactor != (direction > 0 ? 1 : 0)) return;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenAlpha : UITweener
{
    public float from, to = 1, value;
    protected override void Apply(float factor) { value = from + (to - from) * factor; }
}
