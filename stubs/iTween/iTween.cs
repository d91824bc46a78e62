// Stand-in for iTween, not the library: each tween puts its object where the call says it ends, at
// once (MoveBy, MoveTo, AudioTo); MoveFrom and ScaleFrom end where the object already is.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType
	{
		linear,
		easeOutQuad,
		easeInOutQuad,
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		target.transform.position = target.transform.position + new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z"));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		target.transform.position = (Vector3)args["position"];
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
	}

	public static void AudioTo(GameObject target, Hashtable args)
	{
		target.audio.volume = Get(args, "volume");
	}

	private static float Get(Hashtable args, string key)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;
	}
}
