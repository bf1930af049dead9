using UnityEngine;

public class Ball : MonoBehaviour {
	private Game game;
	private float timeOut = 0.25f;
	
	// Use this for initialization
	void Start () {
		game = GameObject.Find("Game").GetComponent<Game>();
	}
	
	void OnCollisionEnter(Collision col)
	{
		// The countdown advances only on collisions, by that frame's deltaTime, not every frame.
		if(timeOut >=0){
			timeOut -= Time.deltaTime;
		}
		if(col.collider.name.Equals("block") || col.collider.name.Equals("circle"))
		{
			// After a report, further contacts must drain 0.2 s of frame time first.
			if(timeOut < 0){
				timeOut = 0.2f;
				game.Collide();
			}
		}
	}
}
