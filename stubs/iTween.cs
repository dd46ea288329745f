// Stands in for iTween (the tweening library): a tween is an iTween component on its object that moves, turns,
// scales or fades it over the frames by Time.deltaTime, then sends "oncomplete" to "oncompletetarget".
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private static List<iTween> running = new List<iTween>();

	private string kind;
	private Hashtable args;
	private bool local, started, done;
	private float time, delay, elapsed, fromAlpha, toAlpha;
	private Vector3 from, to;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, "rotate", args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, "fade", args);
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		Launch(target, "fade", Hash("alpha", alpha, "time", time));
	}

	// Removes the object's running tweens; none of them completes.
	public static void Stop(GameObject target)
	{
		EndAll(target, null);
	}

	// Ends the object's tweens of that kind (all kinds for null) without completing them.
	private static void EndAll(GameObject target, string kind)
	{
		running.RemoveAll(t => t == null);
		foreach (iTween t in running.ToArray())
			if (t.gameObject == target && (kind == null || t.kind == kind)) t.End();
	}

	private static void Launch(GameObject target, string kind, Hashtable args)
	{
		EndAll(target, kind);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0;
		running.Add(tween);
	}

	private void End()
	{
		done = true;
		running.Remove(this);
		Destroy(this);
	}

	private void Update()
	{
		if (done) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started) Begin();
		float t = time > 0 ? (elapsed - delay) / time : 1;
		if (t < 1)
		{
			Apply(Ease(t));
			return;
		}
		Apply(1);
		End();
		if (args.ContainsKey("oncomplete"))
		{
			GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			receiver.SendMessage((string)args["oncomplete"]);
		}
	}

	// Takes the start values when the tween starts (after its delay), as iTween does.
	private void Begin()
	{
		started = true;
		if (kind == "fade")
		{
			fromAlpha = renderer.material.color.a;
			toAlpha = Convert.ToSingle(args["alpha"]);
			return;
		}
		string key = kind == "move" ? "position" : kind == "rotate" ? "rotation" : "scale";
		from = Current();
		to = from;
		if (args.ContainsKey(key))
		{
			object v = args[key];
			Transform tr = v as Transform;
			to = tr == null ? (Vector3)v : kind == "move" ? tr.position : kind == "rotate" ? tr.eulerAngles : tr.localScale;
		}
		if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) to.z = Convert.ToSingle(args["z"]);
		if (kind == "rotate") to = new Vector3(Nearest(from.x, to.x), Nearest(from.y, to.y), Nearest(from.z, to.z));
	}

	// The end angle that turns the short way round from the start angle.
	private static float Nearest(float start, float end)
	{
		return start + (((end - start) % 360 + 540) % 360 - 180);
	}

	private Vector3 Current()
	{
		if (kind == "move") return local ? transform.localPosition : transform.position;
		if (kind == "rotate") return local ? transform.localEulerAngles : transform.eulerAngles;
		return transform.localScale;
	}

	private void Apply(float e)
	{
		if (kind == "fade")
		{
			Color c = renderer.material.color;
			c.a = fromAlpha + (toAlpha - fromAlpha) * e;
			renderer.material.color = c;
			return;
		}
		Vector3 v = from + (to - from) * e;
		if (kind == "move" && local) transform.localPosition = v;
		else if (kind == "move") transform.position = v;
		else if (kind == "rotate" && local) transform.localEulerAngles = v;
		else if (kind == "rotate") transform.eulerAngles = v;
		else transform.localScale = v;
	}

	// The ease types the game names, and iTween's default (easeOutExpo) otherwise.
	private float Ease(float t)
	{
		string type = args.ContainsKey("easetype") ? (string)args["easetype"] : "easeOutExpo";
		if (type == "linear") return t;
		if (type == "easeInOutSine") return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1);
		return 1 - Mathf.Pow(2, -10 * t);
	}
}
