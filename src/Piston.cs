using UnityEngine;

public class Piston : MonoBehaviour {
	public float spinspeed;
	private Transform pulley;
	private Vector3 spinv = new Vector3();
	public float startRotation;
	// Use this for initialization
	void Start () {		
		pulley = transform.FindChild("pulley");		
		// startRotation sets the pulley's phase once. Update then spins it at spinspeed degrees
		// per second.
		pulley.Rotate (new Vector3(0,0,startRotation));
	}
	
	// Update is called once per frame
	void Update () {
		spinv.z = Time.deltaTime * spinspeed;
		pulley.Rotate ( spinv );	
	}
}
