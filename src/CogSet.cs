/*
 * Turns three child cogs at 35 degrees per second, the middle one opposite the outer two, and
 * reverses all of them whenever ramp.inBool flips.
 */
using UnityEngine;

public class CogSet : MonoBehaviour {
	private Transform cog1;
	private Transform cog2;
	private Transform cog3;
	public Ramp ramp;
	
	// Use this for initialization
	void Start () {
		cog1 = transform.FindChild("cog1");
		cog2 = transform.FindChild("cog2");
		cog3 = transform.FindChild("cog3");
	}
	
	// Update is called once per frame
	void Update () {
		// Scaled by frame time so the turning speed doesn't depend on frame rate.
		Vector3 v = new Vector3(0, 0, Time.deltaTime * 35);
			if(ramp.inBool){
				cog1.localEulerAngles -= v;
				cog2.localEulerAngles += v;
				cog3.localEulerAngles -= v;
			}
			else
			{
				cog1.localEulerAngles += v;
				cog2.localEulerAngles -= v;
				cog3.localEulerAngles += v;
			}
	}
}
