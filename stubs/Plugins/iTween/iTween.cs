// Stand-in for iTween (Pixelplacement's tweening library): the calls the game makes (Hash, ValueTo,
// MoveTo with a position or an iTweenPath path, MoveAdd, ShakePosition). Each call adds an iTween
// component to the target that really runs over frames: "time" (default 1 s) or "speed", "delay",
// "easetype" (linear or the default easeOutExpo; other names run linear), "looptype" loop, and
// "onupdate" sent to the target (or "onupdatetarget") by SendMessage with the value.
// Paths are followed node to node in straight lines (iTween draws a spline through them).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Value, MoveTo, MoveAdd, Shake }

	Kind kind;
	Hashtable args;
	float time = 1f;
	float delay;
	float elapsed;
	bool loop;
	bool linear;
	float fromValue, toValue;
	Vector3 startPos, endPos, amount;
	Vector3[] path;
	float[] pathLengths;
	float pathTotal;
	bool orientToPath;

	public static Hashtable Hash(params object[] args)
	{
		// An odd-length list silently drops its last key here; iTween logs an error and returns
		// null.
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Value, args);
		tween.fromValue = System.Convert.ToSingle(args["from"]);
		tween.toValue = System.Convert.ToSingle(args["to"]);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.MoveTo, args);
		tween.startPos = target.transform.position;
		tween.orientToPath = args.Contains("orienttopath") && (bool)args["orienttopath"];
		// With a path, the tween starts on the first node and jumps there from where the object
		// stands; iTween by default first moves it there along a curve from its current position.
		Vector3[] nodes = args["path"] as Vector3[];
		if (nodes != null && nodes.Length > 0)
		{
			tween.path = nodes;
			tween.pathLengths = new float[nodes.Length];
			for (int i = 1; i < nodes.Length; i++)
			{
				tween.pathTotal += Vector3.Distance(nodes[i - 1], nodes[i]);
				tween.pathLengths[i] = tween.pathTotal;
			}
		}
		else
		{
			// Only a Vector3 works here. iTween also takes a Transform for position, and Transform
			// nodes for path, which throw here.
			tween.endPos = (Vector3)args["position"];
		}
		if (args.Contains("speed"))
		{
			float length = tween.path != null ? tween.pathTotal : Vector3.Distance(tween.startPos, tween.endPos);
			tween.time = length / System.Convert.ToSingle(args["speed"]);
		}
	}

	public static void MoveAdd(GameObject target, Vector3 amount, float time)
	{
		iTween tween = Launch(target, Kind.MoveAdd, Hash("amount", amount, "time", time));
		tween.amount = amount;
		tween.startPos = target.transform.localPosition;
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTween tween = Launch(target, Kind.Shake, Hash("amount", amount, "time", time));
		tween.amount = amount;
		tween.startPos = target.transform.position;
	}

	/// <summary>
	/// Every call adds one more component, so tweens of the same kind run side by side on one
	/// object; iTween's conflict check keeps them from doing so.
	/// </summary>
	static iTween Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		if (args.Contains("time")) tween.time = System.Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.delay = System.Convert.ToSingle(args["delay"]);
		tween.loop = args.Contains("looptype") && "loop".Equals(args["looptype"]);
		tween.linear = args.Contains("easetype") && "linear".Equals(args["easetype"]);
		return tween;
	}

	void Update()
	{
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			return;
		}
		elapsed += Time.deltaTime;
		bool done = time <= 0f || elapsed >= time;
		float percent = done ? 1f : elapsed / time;
		Apply(linear ? percent : EaseOutExpo(percent), done);
		if (done)
		{
			if (loop && time > 0f)
			{
				elapsed = 0f;
				return;
			}
			Destroy(this);
		}
	}

	void Apply(float t, bool done)
	{
		switch (kind)
		{
			case Kind.Value:
				float value = fromValue + (toValue - fromValue) * t;
				string onupdate = args["onupdate"] as string;
				if (!string.IsNullOrEmpty(onupdate))
				{
					GameObject receiver = args["onupdatetarget"] as GameObject ?? gameObject;
					receiver.SendMessage(onupdate, value, SendMessageOptions.DontRequireReceiver);
				}
				break;
			case Kind.MoveTo:
				if (path == null)
				{
					transform.position = Vector3.LerpUnclamped(startPos, endPos, t);
				}
				else
				{
					float distance = pathTotal * t;
					int i = 1;
					while (i < path.Length - 1 && pathLengths[i] < distance) i++;
					if (path.Length == 1)
					{
						transform.position = path[0];
						break;
					}
					float segment = pathLengths[i] - pathLengths[i - 1];
					float f = segment > 0f ? (distance - pathLengths[i - 1]) / segment : 1f;
					transform.position = Vector3.LerpUnclamped(path[i - 1], path[i], f);
					if (orientToPath && path[i] != path[i - 1])
					{
						transform.rotation = Quaternion.LookRotation(path[i] - path[i - 1]);
					}
				}
				break;
			case Kind.MoveAdd:
				transform.localPosition = startPos + amount * t;
				break;
			case Kind.Shake:
				if (done)
				{
					transform.position = startPos;
				}
				else
				{
					float left = 1f - t;
					transform.position = startPos + new Vector3(Random.Range(-amount.x, amount.x) * left, Random.Range(-amount.y, amount.y) * left, Random.Range(-amount.z, amount.z) * left);
				}
				break;
		}
	}

	static float EaseOutExpo(float value)
	{
		return value >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * value);
	}
}
