// Stand-in for the iTween plugin (Bob Berkebile): a small working replacement written from the game's calls.
// Each tween is an iTween component on its target, advanced by Time.deltaTime in its Update; callbacks go through SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	/// <summary>The eases the scripts pass; easeOutExpo is the ease used when none is given.</summary>
	public enum EaseType { linear, easeInBack, easeInOutExpo, easeInOutQuint, easeOutExpo }
	public enum LoopType { none, pingPong }

	static readonly List<iTween> running = new List<iTween>();

	string kind;
	Hashtable args;
	float time = 1f, elapsed;
	EaseType ease = EaseType.easeOutExpo;
	LoopType loop = LoopType.none;
	bool islocal, reverse, done;
	bool ax = true, ay = true;
	float fromValue, toValue;
	Vector3 start, from, to, amount;
	Vector3[] path;

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, "movefrom", args); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, "moveadd", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }

	/// <summary>Ends every tween of the object at once, without callbacks.</summary>
	public static void Stop(GameObject target) {
		running.RemoveAll(t => t == null);
		foreach (iTween t in running.ToArray()) {
			if (t.gameObject == target) {
				t.done = true;
				running.Remove(t);
				Destroy(t);
			}
		}
	}

	static void Launch(GameObject target, string kind, Hashtable args) {
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		if (args.Contains("time")) t.time = Convert.ToSingle(args["time"]);
		if (args.Contains("islocal")) t.islocal = Convert.ToBoolean(args["islocal"]);
		if (args["easetype"] is EaseType) t.ease = (EaseType)args["easetype"];
		if (args["looptype"] is LoopType) t.loop = (LoopType)args["looptype"];
		running.Add(t);
		t.Begin();
	}

	Vector3 Position {
		get { return islocal ? transform.localPosition : transform.position; }
		set { if (islocal) transform.localPosition = value; else transform.position = value; }
	}

	float Arg(string key) {
		return Convert.ToSingle(args[key]);
	}

	/// <summary>v with the axes the keys give (x, y); only those axes are written while the tween runs.</summary>
	Vector3 Axes(Vector3 v) {
		ax = args.Contains("x");
		ay = args.Contains("y");
		if (ax) v.x = Arg("x");
		if (ay) v.y = Arg("y");
		return v;
	}

	/// <summary>Takes the start values.</summary>
	void Begin() {
		if (kind == "value") {
			fromValue = Arg("from");
			toValue = Arg("to");
			return;
		}
		start = kind == "scale" ? transform.localScale : Position;
		from = to = start;
		if (kind == "scale") {
			to = Axes(start);
		} else if (kind == "move") {
			Vector3[] nodes = args["path"] as Vector3[];
			if (nodes != null && nodes.Length > 0) {
				path = new Vector3[nodes.Length + 1];
				path[0] = start;
				nodes.CopyTo(path, 1);
			} else {
				to = Axes(start);
			}
		} else if (kind == "movefrom") {
			from = Axes(start);
			Position = Masked(start, from);
		} else if (kind == "moveadd") {
			to = start + Axes(Vector3.zero);
		} else if (kind == "shake") {
			amount = (Vector3)args["amount"];
		}
	}

	void Update() {
		if (done) {
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed < time) {
			float t = elapsed / time;
			Apply(Ease(ease, reverse ? 1f - t : t), t);
			return;
		}
		if (loop == LoopType.none) {
			Apply(1f, 1f);
			TweenComplete();
			return;
		}
		while (time > 0f && elapsed >= time) {
			elapsed -= time;
			reverse = !reverse;
		}
		float r = time > 0f ? elapsed / time : 0f;
		Apply(Ease(ease, reverse ? 1f - r : r), r);
	}

	/// <summary>Sets the value at eased progress p (t is the plain time fraction).</summary>
	void Apply(float p, float t) {
		if (kind == "value") {
			string name = args["onupdate"] as string;
			if (name != null) {
				gameObject.SendMessage(name, fromValue + (toValue - fromValue) * p, SendMessageOptions.DontRequireReceiver);
			}
			return;
		}
		Vector3 v;
		if (path != null) {
			v = OnPath(p);
		} else if (kind == "shake") {
			float decay = 1f - t;
			v = t >= 1f ? start : start + new Vector3(amount.x * Shake(), amount.y * Shake(), amount.z * Shake()) * decay;
		} else {
			v = from + (to - from) * p;
		}
		if (kind == "scale") transform.localScale = Masked(transform.localScale, v);
		else Position = Masked(Position, v);
	}

	Vector3 Masked(Vector3 current, Vector3 v) {
		if (path != null || kind == "shake") return v;
		if (ax) current.x = v.x;
		if (ay) current.y = v.y;
		return current;
	}

	static float Shake() {
		return UnityEngine.Random.Range(-1f, 1f);
	}

	/// <summary>The point at fraction p of the path's length, along straight lines between its nodes.</summary>
	Vector3 OnPath(float p) {
		float total = 0f;
		for (int i = 1; i < path.Length; i++) total += Distance(path[i - 1], path[i]);
		float d = Math.Clamp(p, 0f, 1f) * total;
		for (int i = 1; i < path.Length; i++) {
			float seg = Distance(path[i - 1], path[i]);
			if (seg > 0f && d <= seg) return path[i - 1] + (path[i] - path[i - 1]) * (d / seg);
			d -= seg;
		}
		return path[path.Length - 1];
	}

	static float Distance(Vector3 a, Vector3 b) {
		return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
	}

	/// <summary>Ends the tween and sends oncomplete. Named as in iTween: SendMessage reaches every component of the
	/// target, so a script message such as "Finish" must not land here.</summary>
	void TweenComplete() {
		done = true;
		running.Remove(this);
		Destroy(this);
		string name = args["oncomplete"] as string;
		GameObject receiver = Receiver("oncomplete");
		if (name == null || receiver == null) {
			return;
		}
		if (args.Contains("oncompleteparams")) receiver.SendMessage(name, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		else receiver.SendMessage(name, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>The "...target" object if given (null once destroyed), else the tweened object.</summary>
	GameObject Receiver(string key) {
		object target = args[key + "target"];
		return target == null ? gameObject : target as GameObject;
	}

	static float Ease(EaseType type, float t) {
		switch (type) {
		case EaseType.easeInBack:
			return t * t * (2.70158f * t - 1.70158f);
		case EaseType.easeInOutExpo:
			if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
			return t < 0.5f ? MathF.Pow(2f, 20f * t - 10f) / 2f : (2f - MathF.Pow(2f, -20f * t + 10f)) / 2f;
		case EaseType.easeInOutQuint:
			return t < 0.5f ? 16f * t * t * t * t * t : 1f - MathF.Pow(-2f * t + 2f, 5f) / 2f;
		case EaseType.easeOutExpo:
			return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
		default:
			return t;
		}
	}
}
