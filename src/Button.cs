/*
 * Shows a touch button and forwards touches on it to Game. A touch that starts over it shows onTex
 * and calls ButtonPressed. One that ends over it shows offTex and calls ButtonLifted.
 */
using UnityEngine;

public class Button : MonoBehaviour {

	private bool disabled;
	public Texture onTex;
	public Texture offTex;
	public Texture disabledTex;
	private GUITexture tex;
	private Game game;
	
	// Use this for initialization
	void Start () {
		game = GameObject.Find("Game").GetComponent<Game>();
		// Integer division: a width of 1080 gives a 360-pixel square inset at x 180.
		float size = Screen.width/3;
		tex = GetComponent<GUITexture>();
		tex.pixelInset = new Rect(Screen.width/2 - size, 0 - Screen.height/2, size, size);
	}
	
	// Update is called once per frame
	void Update () {
		if(disabled)
			return;
		
		foreach (Touch touch in Input.touches) {
			if(touch.phase == TouchPhase.Began && tex.HitTest(touch.position))
			{
				tex.texture = onTex;
				game.ButtonPressed();
			}
			else if(touch.phase == TouchPhase.Ended && tex.HitTest(touch.position))
			{
				tex.texture = offTex;
				game.ButtonLifted();
			}
		}
	}
	
	/// <summary>
	/// While disabled, Update returns before reading any touches.
	/// </summary>
	public void SetDisabled(bool b)
	{
		disabled = b;
		if(b)
			tex.texture = disabledTex;
		else
			tex.texture = offTex;
	}
}
