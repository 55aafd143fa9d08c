// Stand-in for iTween: RotateTo about z, linear and looping ping-pong for as long as the object lives, which is the
// one way the scripts of src/ call it.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { pingPong }

	public enum EaseType { linear }

	float from, to, time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.from = target.transform.eulerAngles.z;
		tween.to = (float)args["z"];
		tween.time = (float)args["time"];
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float p = elapsed / time % 2;
		transform.eulerAngles.z = from + (to - from) * (p > 1 ? 2 - p : p);
	}
}
