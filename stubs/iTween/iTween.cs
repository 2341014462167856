// Replacement of iTween: ValueTo, a float tween run by an iTween component on the target object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutExpo
    }

    private float from;
    private float to;
    private float duration = 1f;
    private float delay;
    private EaseType easeType = EaseType.easeOutExpo;
    private string onUpdate;
    private string onComplete;
    private float elapsed;

    // Key, value, key, value, ...
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd trailing key is dropped silently, unlike iTween, which logs an error and returns
        // null for an odd number of arguments.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    // Each frame after the delay, sends onupdate with the current value to the target; at the
    // end sends oncomplete and removes the component.
    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = ToFloat(Find(args, "from"), 0f);
        tween.to = ToFloat(Find(args, "to"), 0f);
        tween.duration = ToFloat(Find(args, "time"), 1f);
        tween.delay = ToFloat(Find(args, "delay"), 0f);
        // An easetype given as a name string is ignored and the default kept, unlike iTween, which
        // also accepts the ease's name.
        object ease = Find(args, "easetype");
        if (ease is EaseType)
        {
            tween.easeType = (EaseType)ease;
        }
        tween.onUpdate = Find(args, "onupdate") as string;
        tween.onComplete = Find(args, "oncomplete") as string;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed + 0.0001f < delay)
        {
            return;
        }
        float t = duration <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / duration);
        if (t + 0.0001f >= 1f)
        {
            t = 1f;
        }
        float value = t == 1f ? to : from + (to - from) * Evaluate(t);
        if (onUpdate != null)
        {
            gameObject.SendMessage(onUpdate, value, SendMessageOptions.DontRequireReceiver);
        }
        if (t == 1f)
        {
            if (onComplete != null)
            {
                gameObject.SendMessage(onComplete, null, SendMessageOptions.DontRequireReceiver);
            }
            Destroy(this);
        }
    }

    private float Evaluate(float t)
    {
        if (easeType == EaseType.easeOutExpo)
        {
            return 1f - (float)Math.Pow(2, -10 * t);
        }
        return t;
    }

    // iTween keys are not case sensitive.
    private static object Find(Hashtable args, string key)
    {
        foreach (DictionaryEntry entry in args)
        {
            if (string.Equals(entry.Key as string, key, StringComparison.OrdinalIgnoreCase))
            {
                return entry.Value;
            }
        }
        return null;
    }

    private static float ToFloat(object value, float fallback)
    {
        return value == null ? fallback : Convert.ToSingle(value);
    }
}
