// Replaces the iTween plug-in, written from the game's calls: MoveBy with easeInOutQuad. As in the
// plug-in, a tween is a component on its target, so it runs in the frame loop and ends with its scene.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType {
		easeInOutQuad
	}

	private Vector3 from;
	private Vector3 amount;
	private float time;
	private float elapsed;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveBy (GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.localPosition;
		tween.amount = new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z"));
		tween.time = Get(args, "time");
	}

	static float Get (Hashtable args, string key) {
		return args.ContainsKey(key) ? (float)args[key] : 0;
	}

	void Update () {
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp(elapsed / time, 0, 1);
		float eased = t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		transform.localPosition = from + amount * eased;
		if (t == 1)
			Destroy(this);
	}
}
