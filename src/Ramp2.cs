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
			
			// A limit is passed when the shortest turn from it changes sign, so the swing may cross 0
			// but must stay under 180 degrees. clockwise must match spinspeed's sign.
			if(clockwise){
				if(Mathf.DeltaAngle(limit2, pivot.localEulerAngles.z) > 0) { 
					to = false;
				}
			}
			else{
				if(Mathf.DeltaAngle(limit2, pivot.localEulerAngles.z) < 0) { 
					to = false;
				}
			}
		}
		else{
			spinv.z = Time.deltaTime * -spinspeed;
			pivot.Rotate ( spinv );
			
			if(clockwise){
				if(Mathf.DeltaAngle(limit1, pivot.localEulerAngles.z) < 0) { 
					to = true;
				}
			}
			else{
				if(Mathf.DeltaAngle(limit1, pivot.localEulerAngles.z) > 0) { 
					to = true;
				}
			}
		}
	}
}
