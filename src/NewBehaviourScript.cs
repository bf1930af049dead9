/*
 * Does nothing: both Start and Update have empty bodies.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
