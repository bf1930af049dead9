/*
 * Runs one of the in-game touch buttons, chosen by object name: mute, exit, reset or pause. Start
 * places it in a row of four squares across the top of the screen. Update darkens it on touch down
 * and runs its action when a touch ends over it.
 */
using UnityEngine;

public class TopButton : MonoBehaviour {
	
	private bool paused = false;
	
	private GUITexture tex;
	private Color on ;
	private Color off;
	
	private Game game;
	
	public Texture muteTex;
	public Texture unmuteTex;
	
	public Texture pauseTex;
	public Texture playTex;
	
	/// <summary>
	/// The mute button applies the saved mute state as soon as it loads.
	/// </summary>
	void Awake(){		
		if(name.Equals ("muteButton")){
			mutePressed();
		}
	}
	
	// Use this for initialization
	void Start () {
		
		game = GameObject.Find("Game").GetComponent<Game>();
		
		// Screen.width is divided as an integer. At 700 pixels, h = 100 and the gap x = (700 −
		// 400) / 5 = 60, so each position (posn) is 160 pixels right of the one before.
		float h = Screen.width / 7;
		
		tex = gameObject.GetComponent<GUITexture>();
		
		int posn = 0;
		if(name.Equals ("exitButton")){
			posn = 1;
		}
		else if(name.Equals ("resetButton")){
			posn = 2;
		}
		else if(name.Equals ("pauseButton")){
			posn = 3;
		}
		
		float x = (Screen.width - (4 * h)) / 5f;
		
		tex.pixelInset = new Rect(0-(Screen.width/2) + x + (posn * (h + x)),Screen.height/2 - h, h, h);
		
		on = new Color(0.35f,0.35f,0.35f);
		off = tex.color;
	}
	
	void mutePressed(){
		if(PlayerPrefs.GetInt("mute") == 1){
			gameObject.GetComponent<GUITexture>().texture = unmuteTex;
			AudioListener.volume = 0;
		}
		else{
			gameObject.GetComponent<GUITexture>().texture = muteTex;
			AudioListener.volume = 1;
		}
	}
	
	void pausePressed(){
		paused = !paused;
		
		if(paused){
			gameObject.GetComponent<GUITexture>().texture = playTex;
			Time.timeScale = 0;
		}
		else{
			gameObject.GetComponent<GUITexture>().texture = pauseTex;
			Time.timeScale = 1;
		}
	}
	
	// Update is called once per frame
	void Update () {
		foreach(Touch touch in Input.touches){
			if(touch.phase == TouchPhase.Began && tex.HitTest(touch.position)){
				tex.color = on;
			}
			else if(touch.phase == TouchPhase.Ended && tex.HitTest(touch.position)){
				tex.color = off;
				
				if(name.Equals ("resetButton")){
					game.resetPressed();
				}
				else if(name.Equals ("exitButton")){
					// Time.timeScale is global, so a paused game is unfrozen before leaving.
					Time.timeScale = 1;
					game.exitPressed();
				}
				else if(name.Equals ("muteButton")){					
					
					if(PlayerPrefs.GetInt("mute") == 1){
						PlayerPrefs.SetInt("mute",0);
					}
					else{
						PlayerPrefs.SetInt("mute",1);
					} 
					mutePressed();
				}
				else if(name.Equals ("pauseButton")){					
					pausePressed();
				}
			}
			else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
				// A touch that slid off or was cancelled only clears the highlight.
				tex.color = off;
			}
		}
	}
}
