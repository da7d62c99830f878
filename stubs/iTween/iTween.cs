// Stand-in for iTween: ValueTo and MoveTo run for their time on the frame loop, sending "onupdate" and "oncomplete" to their targets by name.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tween, as a component on the object it drives. Argument names are read without regard to case.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutCubic,
        easeInOutCubic,
    }

    /// <summary>
    /// The arguments of every running tween, each with its "target" GameObject.
    /// </summary>
    public static List<Hashtable> tweens = new List<Hashtable>();

    private Hashtable args_;
    private bool isMove_;
    private bool started_;
    private float elapsed_;
    private object from_;
    private object to_;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, true);
    }

    /// <summary>
    /// Stops every tween on the target.
    /// </summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.Finish();
        }
    }

    /// <summary>
    /// Stops every tween of that name.
    /// </summary>
    public static void StopByName(string name)
    {
        foreach (Hashtable args in tweens.ToArray())
        {
            if (name == args["name"] as string)
            {
                ((iTween)args["component"]).Finish();
            }
        }
    }

    private static void Launch(GameObject target, Hashtable args, bool isMove)
    {
        var table = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        table["target"] = target;
        iTween tween = target.AddComponent<iTween>();
        table["component"] = tween;
        tween.args_ = table;
        tween.isMove_ = isMove;
        tweens.Add(table);
    }

    private void Update()
    {
        if (args_ == null)
        {
            return;
        }
        elapsed_ += Time.deltaTime;
        float delay = Number(args_["delay"], 0f);
        if (elapsed_ < delay)
        {
            return;
        }
        if (!started_)
        {
            started_ = true;
            Begin();
        }
        float time = Number(args_["time"], 1f);
        float t = time <= 0f ? 1f : Math.Min(1f, (elapsed_ - delay) / time);
        object value = DG.Tweening.Interpolation.Lerp(from_, to_, t, false, false);
        if (isMove_)
        {
            if (args_["islocal"] is bool && (bool)args_["islocal"])
            {
                transform.localPosition = (Vector3)value;
            }
            else
            {
                transform.position = (Vector3)value;
            }
        }
        Send("onupdate", value);
        if (t >= 1f)
        {
            Hashtable args = args_;
            Finish();
            Send(args, "oncomplete", null);
        }
    }

    /// <summary>
    /// Takes the start and end values: from/to, or the current position and the target position.
    /// </summary>
    private void Begin()
    {
        if (!isMove_)
        {
            from_ = args_["from"];
            to_ = args_["to"];
            if (from_ is IConvertible || to_ is IConvertible)
            {
                from_ = Number(from_, 0f);
                to_ = Number(to_, 0f);
            }
            return;
        }
        bool isLocal = args_["islocal"] is bool && (bool)args_["islocal"];
        Vector3 start = isLocal ? transform.localPosition : transform.position;
        Vector3 end = args_["position"] is Vector3 ? (Vector3)args_["position"] : start;
        end.x = Number(args_["x"], end.x);
        end.y = Number(args_["y"], end.y);
        end.z = Number(args_["z"], end.z);
        from_ = start;
        to_ = end;
    }

    private void Send(string key, object value)
    {
        Send(args_, key, value);
    }

    /// <summary>
    /// Sends the message named under key to key+"target", or else to the tween's own target.
    /// </summary>
    private static void Send(Hashtable args, string key, object value)
    {
        string method = args[key] as string;
        if (method == null)
        {
            return;
        }
        GameObject receiver = (args[key + "target"] as GameObject) ?? (GameObject)args["target"];
        if (receiver != null)
        {
            receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void Finish()
    {
        if (args_ == null)
        {
            return;
        }
        tweens.Remove(args_);
        args_ = null;
        Destroy(this);
    }

    private static float Number(object value, float otherwise)
    {
        return value is IConvertible ? Convert.ToSingle(value) : otherwise;
    }
}
