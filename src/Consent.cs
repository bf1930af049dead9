/*
 * Shows a consent dialog until consent is stored. Awake hides it at once if HasConsent exists;
 * otherwise it sizes the panel, dialog, text and two buttons from the screen width. ButtonPressed
 * tells the buttons apart by name. The first opens an external page; the second stores consent and
 * hides the dialog, so later runs skip it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Consent : MonoBehaviour 
{
	void Awake () 
	{
		if(PlayerPrefs.HasKey("HasConsent"))
		{
			this.gameObject.SetActive(false);
			return;
		}

		SetupRect(GetComponent<RectTransform>(), new Vector2(Screen.width, Screen.height), new Vector2(0, 0), -1, false, false  );
		//Dialog
		SetupRect(transform.FindChild("Dialog").GetComponent<RectTransform>(), new Vector2(Screen.width * 0.9f, Screen.width * 0.5f), new Vector2(0, 0), -1, false, false );
		//Text
		SetupRect(transform.FindChild("Dialog/DialogText").GetComponent<RectTransform>(), new Vector2(Screen.width * 0.8f, Screen.width * 0.4f), new Vector2(0, 0), (int)(Screen.width * 0.0425f), false, false );
		//Button 1
		SetupRect(transform.FindChild("Dialog/DialogButton1").GetComponent<RectTransform>(), new Vector2(Screen.width * 0.22f, Screen.width * 0.06f), new Vector2(Screen.width * 0.275f, Screen.width * 0.01f), -1, true, false );
		//Button 2
		SetupRect(transform.FindChild("Dialog/DialogButton2").GetComponent<RectTransform>(), new Vector2(Screen.width * 0.45f, Screen.width * 0.12f), new Vector2(0, Screen.width * -0.15f), -1, true, true );
	}

	/// <summary>
	/// A fontSize of -1 leaves non-button text unchanged, while buttons always get half their
	/// height: a 0.06-width button on a 1080-wide screen is 64.8 high, giving size 32.
	/// </summary>
	void SetupRect(RectTransform rect, Vector2 size, Vector2 pos, int fontSize, bool button, bool hasImage)
	{
		rect.sizeDelta = size;
		rect.anchoredPosition = pos;
		if(button)
		{
			rect.FindChild("Text").GetComponent<Text>().fontSize = (int)(rect.sizeDelta.y * 0.5f);
			if(hasImage)
			{
				RectTransform imageRect = rect.FindChild("Image").GetComponent<RectTransform>();
				// The icon is sized from screen height, unlike the rest, as a square 7 percent of
				// it.
				imageRect.anchoredPosition = new Vector2(Screen.height * 0.025f, 0);
				imageRect.sizeDelta = new Vector2(Screen.height * 0.07f, Screen.height * 0.07f);
			}
		}
		else
		{
			if(fontSize != -1)
			{
				rect.GetComponent<Text>().fontSize = fontSize;
			}
		}
	}

	public void ButtonPressed(UnityEngine.UI.Button button)
	{
		if(button.name.Equals("DialogButton1"))
		{
			Application.OpenURL("http://www.google.com/intl/en/policies/privacy/partners/");
		}
		else if(button.name.Equals("DialogButton2"))
		{
			// Any stored value counts, since Awake only checks that the key exists.
			PlayerPrefs.SetInt("HasConsent", 1);
			this.gameObject.SetActive(false);
		}
	}

}
