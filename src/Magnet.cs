using UnityEngine;


public class Magnet : MonoBehaviour {
	
	private Game game;
	
	// Use this for initialization
	void Start () {
		game = GameObject.Find("Game").GetComponent<Game>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider col){
		if(col.name.Equals("Ball")){
			game.nextPosition();
			// Disabling the collider means this advances the game only once per scene load.
			GetComponent<Collider>().enabled = false;
		}
	}
}
