using UnityEngine;

public class Begin : MonoBehaviour {
	// Use this for initialization

	void Start () {
	
	}
	
	void Awake()
	{
		GameObject lvl;
		// Loads the Resources prefab Level<n>; level is 0 when never saved.
		lvl = (GameObject)Instantiate(Resources.Load("Level" + PlayerPrefs.GetInt("level")));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
