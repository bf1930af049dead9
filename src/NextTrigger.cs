using UnityEngine;

public class NextTrigger : MonoBehaviour {
	
	private Game game;
	
	public int position;
	// Use this for initialization
	void Start () {
		game = GameObject.Find("Game").GetComponent<Game>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider col){
		// It only advances when the game is behind this trigger's position, so re-entering does
		// not advance twice.
		if(col.name.Equals("Ball") && game.currentPos < position){
			game.nextPosition();
		}
	}
}
