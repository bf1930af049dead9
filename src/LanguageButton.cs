/*
 * Acts as one language choice: its label turns cyan while held, and on release it turns white
 * again, closes the list and passes its own GameObject name to Menu.changeLanguage.
 */
using UnityEngine;

public class LanguageButton : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		
	}
	void OnMouseDown(){
		transform.FindChild("name").GetComponent<TextMesh>().color = Color.cyan;
		
	}
	void OnMouseUp(){
		transform.FindChild("name").GetComponent<TextMesh>().color = Color.white;
		GameObject.Find("Menu").GetComponent<Menu>().showLanguages(false);
		GameObject.Find("Menu").GetComponent<Menu>().changeLanguage(gameObject.name);
	}
}
