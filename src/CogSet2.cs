using UnityEngine;

public class CogSet2 : MonoBehaviour {
	private Transform cog1;
	private Transform cog2;
	public Ramp2 ramp;
	
	// Use this for initialization
	void Start () {
		cog1 = transform.FindChild("cog1");
		cog2 = transform.FindChild("cog2");
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 v = new Vector3(0, 0, Time.deltaTime * 35);
			// Follows Ramp2.to; the two cogs turn opposite ways at 35 degrees per second.
			if(ramp.to){
				cog1.localEulerAngles -= v;
				cog2.localEulerAngles += v;
			}
			else
			{
				cog1.localEulerAngles += v;
				cog2.localEulerAngles -= v;
			}
	}
}
