// Stand-in for the iTween animation package: MoveTo moves an object to the table's x/y/z (axes
// left out stay) over "time" seconds after "delay", frame by frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 from, to;
	float delay, duration, elapsed;
	bool moving;

	public static void MoveTo(GameObject target, Hashtable args) {
		foreach (iTween running in target.GetComponents<iTween>()) Destroy(running);
		iTween tween = target.AddComponent<iTween>();
		Vector3 p = target.transform.position;
		tween.to = new Vector3(Read(args, "x", p.x), Read(args, "y", p.y), Read(args, "z", p.z));
		tween.duration = Read(args, "time", 1f);
		tween.delay = Read(args, "delay", 0f);
	}

	static float Read(Hashtable args, string key, float otherwise) {
		return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	void Update() {
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!moving) {
			from = transform.position;
			moving = true;
		}
		float k = duration <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / duration);
		transform.position = Vector3.Lerp(from, to, k);
		if (k >= 1f) Destroy(this);
	}
}
