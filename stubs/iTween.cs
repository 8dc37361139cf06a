// Stand-in for iTween, the tweening library: Hash, and MoveTo with time, delay, x/y/z and linear easing,
// sending the onstart and oncomplete messages to their targets; it runs on the engine's frames.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable _args;
	float _elapsed;
	bool _moving;
	Vector3 _from;
	Vector3 _to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>()._args = args;
	}

	float Number(string key) { return _args.ContainsKey(key) ? Convert.ToSingle(_args[key]) : 0f; }

	void Update()
	{
		_elapsed += Time.deltaTime;
		float delay = Number("delay");
		if (_elapsed < delay) return;
		if (!_moving)
		{
			_moving = true;
			_from = transform.position;
			_to = new Vector3(_args.ContainsKey("x") ? Number("x") : _from.x, _args.ContainsKey("y") ? Number("y") : _from.y, _args.ContainsKey("z") ? Number("z") : _from.z);
			Callback("onstart");
		}
		float time = Number("time");
		float factor = time > 0 ? Mathf.Clamp01((_elapsed - delay) / time) : 1f;
		transform.position = Vector3.Lerp(_from, _to, factor);
		if (factor < 1f) return;
		Destroy(this);
		Callback("oncomplete");
	}

	void Callback(string message)
	{
		if (!(_args[message] is string method)) return;
		GameObject target = _args[message + "target"] as GameObject ?? gameObject;
		target.SendMessage(method, _args[message + "params"]);
	}
}
