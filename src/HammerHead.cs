/*
 * Pushes the ball when it enters this trigger, along the forward axis of a child named forward
 * three parents up, with force maxPower times power; for example, maxPower 500 and power 0.4 apply
 * 200.
 */
using UnityEngine;

public class HammerHead : MonoBehaviour {
	public float power;
	private Transform direction;
	private float maxPower;
	private Game game;
	// Use this for initialization
	void Start () {
		direction = transform.parent.parent.parent.FindChild("forward");
		game = GameObject.Find("Game").GetComponent<Game>();
		maxPower = game.maxPower;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider col){
		if(col.name.Equals("Ball")){
			GetComponent<AudioSource>().Play();
			col.gameObject.GetComponent<Rigidbody>().AddForce(direction.forward*(maxPower*power));
			
		}
	}
}
