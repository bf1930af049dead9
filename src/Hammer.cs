/*
 * Swings a hammer arm while pressed: the Plane/Pivot child's local z angle drops by 125 degrees
 * per second until it is 20 or below, and ResetHammer restores the angle captured at Start.
 */
using UnityEngine;

public class Hammer : MonoBehaviour {
	private Transform pivot;
	public bool pressed;
	private Vector3 v;
	private Vector3 resetv;
	// Use this for initialization
	void Start () {
		pivot = transform.FindChild("Plane/Pivot");
		v = new Vector3();
		resetv = pivot.localEulerAngles;
		
	}
	public void ResetHammer(){
		pressed = false;
		pivot.localEulerAngles = resetv;
	}
	// Update is called once per frame
	void Update () {
		if(pressed){
			// localEulerAngles reports 0 to 360, so a pivot starting at 20 degrees or below never
			// moves.
			if(pivot.localEulerAngles.z>20){
				v.z =  Time.deltaTime*125;
				pivot.localEulerAngles -= v;
			}
		}
	}
}
