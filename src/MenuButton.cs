/*
 * Makes a menu object act as a button. Pressing grows it by 5%, and releasing restores its size
 * and runs an action chosen by object name. Both handlers do nothing while a "Consent" object
 * exists or Menu's language dialog is shown.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {
	
	private Vector3 originalScale;
	private Vector3 bigScale;
	
	public Material ticked;
	public Material unticked;
	
	// Use this for initialization
	void Start () {
		originalScale = transform.localScale;
		
		bigScale = new Vector3(originalScale.x * 1.05f, originalScale.y * 1.05f, originalScale.z);
	}	
	void OnMouseDown () {
		if(GameObject.Find ("Consent")) {
			return;
		}
		
		Menu menu = GameObject.Find ("Menu").GetComponent<Menu>();
		
		if(menu.dialogShown) {
			return;
		}
		
		transform.localScale = bigScale;
	}
	void OnMouseUp () {
		if(GameObject.Find ("Consent")) {
			return;
		}
		
		Menu menu = GameObject.Find ("Menu").GetComponent<Menu>();
		
		if(menu.dialogShown) {
			return;
		}
		
		transform.localScale = originalScale;
		
		// Audio flips the saved mute flag, the listener volume and the tick material together.
		// Play starts the camera move. Any other button must be named with its level number, since
		// int.Parse throws on other names.
		if(name.Equals ("Audio")){
			if(PlayerPrefs.GetInt("mute") == 1){
				PlayerPrefs.SetInt("mute",0);
				AudioListener.volume = 1;
				GameObject.Find ("AudioPlane").GetComponent<Renderer>().material = ticked;
			}
			else{
				PlayerPrefs.SetInt("mute",1);
				AudioListener.volume = 0;
				GameObject.Find ("AudioPlane").GetComponent<Renderer>().material = unticked;
			}
		}
		else if(name.Equals ("Play")){
			GameObject.Find ("Menu").GetComponent<Menu>().PlayPressed();
		}
		else{			
			int level = int.Parse(name);
			
			if(level <= PlayerPrefs.GetInt("levelUnlocked")){								
				GameObject.Find ("Menu").GetComponent<Menu>().GoLevel(level);
			}
		}
	}
}
