using UnityEngine;

public class Ramp2 : MonoBehaviour {
	public float spinspeed;
	
	public float limit2;
	private float limit1;
	
	private Transform pivot;
	
	public bool to = true;
	
	public bool clockwise;
	
	private Vector3 spinv = new Vector3();
	
	// Use this for initialization
	void Start () {
		pivot = transform.FindChild("Pivot");		
		// limit1 is the starting z angle; the pivot swings between it and limit2.
		limit1 = pivot.localEulerAngles.z;
	}
	
	// Update is called once per frame
	void Update () {
		if(to){
			spinv.z = Time.deltaTime * spinspeed;
			pivot.Rotate ( spinv );
			
			// The comparisons use euler angles in the 0-360 range. Both limits must lie on the
			// same side of the wrap, and clockwise must match spinspeed's sign.
			if(clockwise){
				if(pivot.localEulerAngles.z > limit2) { 
					to = false;
				}
			}
			else{
				if(pivot.localEulerAngles.z < limit2) { 
					to = false;
				}
			}
		}
		else{
			spinv.z = Time.deltaTime * -spinspeed;
			pivot.Rotate ( spinv );
			
			if(clockwise){
				if(pivot.localEulerAngles.z < limit1) { 
					to = true;
				}
			}
			else{
				if(pivot.localEulerAngles.z > limit1) { 
					to = true;
				}
			}
		}
	}
}
