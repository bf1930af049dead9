using UnityEngine;

public class Ball : MonoBehaviour {
	private Game game;
	private float timeOut = 0.25f;
	
	// Use this for initialization
	void Start () {
		game = GameObject.Find("Game").GetComponent<Game>();
	}
	
	void Update () {
		// The countdown runs on frame time, so reports come at most once per 0.2 s.
		if(timeOut >=0){
			timeOut -= Time.deltaTime;
		}
	}
	
	void OnCollisionEnter(Collision col)
	{
		if(col.collider.name.Equals("block") || col.collider.name.Equals("circle"))
		{
			// After a report, further contacts go unreported for 0.2 s.
			if(timeOut < 0){
				timeOut = 0.2f;
				game.Collide();
			}
		}
	}
}
