using UnityEngine;

public class Spinner3 : MonoBehaviour {
	public float spinspeed;
	
	private Vector3 spinv = new Vector3();
	private Transform circle;
	// Use this for initialization
	void Start () {
		circle = transform.FindChild("Cube");
	}
	
	// Update is called once per frame
	void Update () {		
		// This spins the "Cube" child around its local z at spinspeed degrees per second.
		spinv.z = Time.deltaTime * spinspeed;
		circle.Rotate ( spinv );
	}
}
