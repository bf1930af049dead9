using UnityEngine;

public class FinishZone : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider col)
	{
		// Game is looked up on each entry, and every entry by the ball calls Win.
		if(col.name.Equals("Ball"))
		{
			Game theGame = GameObject.Find("Game").GetComponent<Game>();
			theGame.Win();
		}
	}
}
