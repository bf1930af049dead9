/*
 * Raises a child ramp block by speed units per second while pressed, turning the cog about its z
 * axis at 35 degrees per second, until the ramp's local height reaches limit; Game sets pressed
 * from the button and calls ResetGate on reset.
 */
using UnityEngine;

public class Gate : MonoBehaviour {
	public bool pressed;
	public float speed;
	public float limit;
	private Transform ramp;
	public Transform cog;
	/// <summary>
	/// Limits the sound to one play per ResetGate.
	/// </summary>
	private bool played;
	// Use this for initialization
	void Start () {
		ramp = transform.FindChild("rampblock");
		
	}
	public void ResetGate(){
		played = false;
		pressed = false;
		ramp.localPosition = new Vector3(0,0,0);
	}
	// Update is called once per frame
	void Update () {
		if(pressed){
			if(ramp.localPosition.y<limit){
				if(!played){
					played=true;
					GetComponent<AudioSource>().Play();
				}
				Vector3 temp = new Vector3(0,0,Time.deltaTime*35);
				cog.localEulerAngles += temp;
				ramp.localPosition+= new Vector3(0,Time.deltaTime*speed,0);
				
				if(ramp.localPosition.y>=limit){
					// Clearing pressed at the limit stops movement even while the button is still
					// held.
					pressed = false;
				}
			}
		}
	}
}
