// Stand-in for the iTween plugin: a small working tween, a component on the moved object, on
// scaled time. A new tween of the same kind (move or rotate) replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad, easeOutQuart }

	bool rotate, relative, done;
	Vector3 from, amount;
	float time = 1f, elapsed, applied;
	/// <summary>
	/// Tweens default to linear here, while iTween's default ease is easeOutExpo, which this stub
	/// does not offer.
	/// </summary>
	EaseType ease = EaseType.linear;
	string oncomplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("x", position.x, "y", position.y, "z", position.z, "time", time));
	}
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 p = target.transform.position;
		Launch(target, args, false, false, new Vector3(Axis(args, "x", p.x), Axis(args, "y", p.y), Axis(args, "z", p.z)));
	}
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, false, true, Amount(args, 1f)); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, true, true, Amount(args, 1f)); }
	// RotateBy counts in whole turns.
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, true, true, Amount(args, 360f)); }

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Finish();
	}

	static float Axis(Hashtable args, string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }
	static Vector3 Amount(Hashtable args, float unit) { return new Vector3(Axis(args, "x", 0), Axis(args, "y", 0), Axis(args, "z", 0)) * unit; }

	static void Launch(GameObject target, Hashtable args, bool rotate, bool relative, Vector3 amount)
	{
		foreach (iTween old in target.GetComponents<iTween>()) if (old.rotate == rotate) old.Finish();
		iTween tween = target.AddComponent<iTween>();
		tween.rotate = rotate;
		tween.relative = relative;
		tween.from = target.transform.position;
		tween.amount = amount;
		tween.time = Axis(args, "time", 1f);
		// Only an EaseType value works here, because the cast rejects a string, while iTween also
		// accepts the ease's name as a string.
		if (args.ContainsKey("easetype")) tween.ease = (EaseType)args["easetype"];
		tween.oncomplete = args["oncomplete"] as string;
	}

	void Finish()
	{
		done = true;
		Destroy(this);
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.easeOutQuad: return 1 - (1 - t) * (1 - t);
			case EaseType.easeOutQuart: return 1 - (float)Math.Pow(1 - t, 4);
			default: return t;
		}
	}

	void Update()
	{
		if (done) return;
		elapsed += Time.deltaTime;
		float t = time <= 0 ? 1 : Math.Min(elapsed / time, 1f), e = Ease(t);
		if (!relative) transform.Translate(Vector3.Lerp(from, amount, e) - transform.position, Space.World);
		else if (rotate) transform.Rotate(amount * (e - applied));
		else transform.Translate(amount * (e - applied));
		applied = e;
		if (t < 1) return;
		Finish();
		if (oncomplete != null) gameObject.SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
	}
}
