using UnityEngine;

public class Push : MonoBehaviour {
	
	private Game game;
	
	private float maxPower;
	
	// Use this for initialization
	void Start () {
		game = GameObject.Find("Game").GetComponent<Game>();
		
		maxPower = game.maxPower;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider col){
		
		if(col.name.Equals("Ball")){
			// Each entry pushes the ball along this object's forward axis with a fifth of
			// maxPower, read once in Start.
			col.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * (maxPower * 0.2f));
		}
		
	}
}
