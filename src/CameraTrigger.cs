using UnityEngine;

public class CameraTrigger : MonoBehaviour {
	private Game game;
	
	// Use this for initialization
	void Start () {
		game = GameObject.Find("Game").GetComponent<Game>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider col)
	{
		// Matches by name, so the ball object must be named exactly Ball.
		if(col.name.Equals("Ball"))
			game.CameraFollow();
	}
}
