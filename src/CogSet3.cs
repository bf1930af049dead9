using UnityEngine;

public class CogSet3 : MonoBehaviour {
	public Ramp ramp;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 v = new Vector3(0, 0, Time.deltaTime * 35);
			// Turns this object itself at 35 degrees per second, reversing with inBool.
			if(ramp.inBool){
				transform.localEulerAngles -= v;
			}
			else
			{
				transform.localEulerAngles += v;
			}
	}
}
