// Replacement for the iTween tween library (no registry serves it), with the two calls StarScript
// makes: Hash builds the argument table, and ScaleTo tweens the target's localScale to the "x",
// "y", "z" given (the others keep their value) over "time" seconds, then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		Vector3 scale = target.transform.localScale;
		tween.from = scale;
		tween.to = new Vector3(Value(args, "x", scale.x), Value(args, "y", scale.y), Value(args, "z", scale.z));
		tween.time = Value(args, "time", 1f);
	}

	static float Value(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
		transform.localScale = from + (to - from) * t;
		if (t >= 1f)
		{
			Destroy(this);
		}
	}
}
