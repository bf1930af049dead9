/*
 * Opens the language list on click release, unless an active object named Consent exists in the
 * scene.
 */
using UnityEngine;

public class LanguageB : MonoBehaviour {

	void OnMouseUp(){
		if(GameObject.Find("Consent")){
			return;
		}
		GameObject.Find("Menu").GetComponent<Menu>().showLanguages(true);
	}
}
