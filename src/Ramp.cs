/*
 * Moves the rampblock child back and forth along local y between 0 and limit at speed units per
 * second. inBool tells whether it is rising, and the last step may pass either bound slightly.
 */
using UnityEngine;

public class Ramp : MonoBehaviour {
	public float speed;
	public float limit;
	
	public bool inBool = true;
	private Transform ramp;
	
	void Start () {
		ramp = transform.FindChild("rampblock");
	}
	
	// Update is called once per frame
	void Update () {
		if(inBool){
			if(ramp.localPosition.y < limit ){
				ramp.localPosition = ramp.localPosition + new Vector3(0,Time.deltaTime * speed,0);
				
				if(ramp.localPosition.y >= limit){
					inBool = false;
				}
			}
		}
		else{
			if(ramp.localPosition.y > 0 ){
				ramp.localPosition = ramp.localPosition - new Vector3(0,Time.deltaTime * speed,0);
				
				if(ramp.localPosition.y <= 0){
					inBool = true;
				}
			}
		}
	}
}
