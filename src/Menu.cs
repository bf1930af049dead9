/*
 * Runs the title scene. It restores the saved mute and language settings, labels the menu in the
 * chosen language, and locks level buttons that are not yet unlocked. It also animates a ball that
 * two spinning pumps toss back and forth. Awake labels everything through setTexts before Start
 * caches scene objects, and changeLanguage runs setTexts again after a new pick. showLanguages and
 * dialogShown let MenuButton ignore presses while the language dialog is open, and GoLevel moves
 * the gate pieces before loading the game scene.
 */
using UnityEngine;
using System.Collections;
using SmartLocalization;
using ArabicSupport;

public class Menu : MonoBehaviour {

	public Material levellocked;

	public Font normal;
	public Font hindi;
	public Font thai;
	public Font other;

	public Material normalMat;
	public Material hindiMat;
	public Material thaiMat;
	public Material otherMat;

	public bool dialogShown = false;
	private GameObject languageDialog;
	
	/// <summary>
	/// Rows hold a scene object name, a native display name and a language code; changeLanguage
	/// searches by object name and setTexts by code.
	/// </summary>
	private string[,] languages;

	private LanguageManager lm;

	//bubble spin
	private float stuckTimer;
	/// <summary>
	/// Ball-toss state: cocking slides the current pump out, firing pulls it back, and stuck holds
	/// the ball on currentTrigger until a throw starts.
	/// </summary>
	private bool firing;
	private bool cocking;
	private bool stuck;

	private Transform currentTrigger;
	private Transform currentPump;

	//tmp vars
	private Vector3 spinv = new Vector3();
	private Vector3 v;

	private GameObject spinner1;
	private GameObject spinner2;

	private Transform circle1;
	private Transform circle2;
	private Transform pump1;
	private Transform pump2;
	private Transform trigger1;
	private Transform trigger2;

	private Transform camPos2;

	private bool playpressed = false;

	private Transform cam;

	private AudioSource gate;

	private Transform ball;

	private GameObject gatetop;
	private GameObject gatebottom;

	public Material ticked;
	public Material unticked;

	void Awake () {
		// A missing key defaults to sound on, so later reads of "mute" here and in the buttons
		// always find a value.
		if(!PlayerPrefs.HasKey("mute")){
			PlayerPrefs.SetInt("mute",0);
		}
		
		if(PlayerPrefs.GetInt("mute")==1){
			AudioListener.volume = 0;
			GameObject.Find("AudioPlane").GetComponent<Renderer>().material = unticked;
		}
		else{
			AudioListener.volume = 1;
			GameObject.Find("AudioPlane").GetComponent<Renderer>().material = ticked;
		}
		
		languages = new string[,] {	
            { "English", "English", "en"},
			{ "Spanish", "español", "es"},
			{ "French", "français", "fr"},
			{ "German", "Deutsch", "de"},
			{ "Arabic", "العربية", "ar"},
			{ "Italian", "italiano", "it"},
			{ "Portuguese", "português", "pt"},
			{ "Farsi", "فارسی", "fa"},
			{ "Chinese", "中国的", "zh-CHS"},
			{ "Japanese", "日本の", "ja"},
			{ "Korean", "한국의", "ko"},
			{ "Vietnamese", "Việt", "vi"},
			{ "Turkish", "Türk", "tr"},
			{ "Hindi", "हिंदी", "hi"},
			{ "Thai", "ภาษาไทย", "th"},
			{ "Russian", "русский","ru"},
			{ "Swahili", "Kiswahili","sw"},
			{ "Romanian", "român","ro" },
			{ "Malaysian", "Melayu", "ms" },
			{ "Greek", "ελληνικά", "el" },
			{ "Indonesian", "Indonesia", "id" },
			{ "Polish", "polski", "pl" },
			{ "Dutch", "Nederlands", "nl" },
			{ "Belarusian", "беларускі", "be" },
			{ "Danish", "dansk", "da" },
			{ "Hungarian", "magyar", "hu" },
			{ "Latvian", "Latvijas", "lv" },
			{ "Lithuanian", "Lietuvos", "lt" },
			{ "Norwegian", "norsk", "no" },
			{ "Slovak", "slovenská", "sk" },
			{ "Slovenian", "slovenščina","sl" },
			{ "Ukrainian", "Український", "uk" },
			{ "Swedish", "Svenska", "sv" },
			{ "Bulgarian", "български", "bg" },
			{ "Czech", "čeština", "cs" },
			{ "Croatian", "hrvatski", "hr" },
			{ "Finnish", "suomalainen", "fi" },
			{ "Estonian", "eesti", "et" }
		};
		
		// Every row needs an active scene object of that name with a "name" child holding a
		// TextMesh.
		for(int k=0;k<languages.GetLength(0);k++){
			GameObject.Find (languages[k,0]).transform.FindChild ("name").GetComponent<TextMesh>().text = languages[k,1];
		}
		
		// Arabic and Farsi labels go through ArabicFixer so the TextMesh shows their letters
		// joined and in right-to-left order.
		GameObject.Find ("Arabic").transform.FindChild ("name").GetComponent<TextMesh>().text = ArabicFixer.Fix(GameObject.Find ("Arabic").transform.FindChild ("name").GetComponent<TextMesh>().text);
		GameObject.Find ("Farsi").transform.FindChild ("name").GetComponent<TextMesh>().text = ArabicFixer.Fix(GameObject.Find ("Farsi").transform.FindChild ("name").GetComponent<TextMesh>().text);
		
		lm = LanguageManager.Instance;
		
		//set default language
		if(!PlayerPrefs.HasKey("language")){
			// With no saved choice the device language is tried; if it isn't supported nothing is
			// saved, so this check repeats on the next launch.
			string sysLang = lm.GetSupportedSystemLanguage().languageCode;
			if(lm.IsLanguageSupported(sysLang)){
				lm.ChangeLanguage(sysLang);
				PlayerPrefs.SetString("language", sysLang);
			}
		}
		else{
			lm.ChangeLanguage (PlayerPrefs.GetString("language"));
		}
		
		setTexts();
	}
	
	/// <summary>
	/// Relabels the Play and Audio texts and the language button from the code saved in
	/// PlayerPrefs, so callers must save the code first.
	/// </summary>
	void setTexts(){	

		//show language dialog
		if(languageDialog)
			languageDialog.SetActive (true);

		for(int k=0;k<languages.GetLength(0);k++){
			// The language button copies the flag material of the saved language; an unknown or
			// unsaved code leaves it unchanged.
			if(languages[k,2].Equals(PlayerPrefs.GetString("language"))){
				GameObject.Find ("LanguageButton").GetComponent<Renderer>().material = GameObject.Find (languages[k,0]).transform.FindChild ("flag").GetComponent<Renderer>().material;
			}
		}

		//hide language dialog
		if(languageDialog)
			languageDialog.SetActive (false);

		string[,] items = { { "Play", "Play", "0.045" }, {"Audio", "AudioLabel","0.025" } };
		
		Font fnt = normal;
		Material fntmat = normalMat;
		
		// Thai and Hindi get their own fonts, the codes in otherLangs get the other font, and the
		// rest keep the normal one.
		if (PlayerPrefs.GetString ("language").Equals ("th")) {
			fnt = thai;
			fntmat = thaiMat;
		} else if(PlayerPrefs.GetString ("language").Equals ("hi")){
			fnt = hindi;
			fntmat = hindiMat;
		}
		
		for (int k = 0; k<2; k++) {						
			string txt = lm.GetTextValue(items[k,0]);

			if (PlayerPrefs.GetString ("language").Equals ("ar") || PlayerPrefs.GetString ("language").Equals ("fa")) {
				txt = ArabicFixer.Fix(txt);
			}
			
			GameObject go = GameObject.Find(items[k,1]);
			
			bool hasFont = false;
			string[] otherLangs = {"en", "es", "it", "fr", "de", "nl", "da", "no", "sv", "fi", "et"};
			for(int c = 0; c < otherLangs.Length; c++ ) {
				if(otherLangs[c].Equals(PlayerPrefs.GetString ("language"))){
					hasFont = true;
				}
			}
			
			if (hasFont) {
				fnt = other;
				fntmat = otherMat;
			}
			
			go.GetComponent<TextMesh>().font = fnt;
			go.GetComponent<TextMesh>().GetComponent<Renderer>().material = fntmat;
			go.GetComponent<TextMesh>().text = txt;

			// The invariant culture keeps the dot as decimal point on any device locale.
			float t = float.Parse(items[k,2], System.Globalization.CultureInfo.InvariantCulture);
			
			// Overrides are language code, item index and scale. For Estonian, Play (k = 0) starts
			// at 0.045 and is replaced by 0.038.
			string[,] sizes = {{ "ja", "1","0.022"},{ "et", "0","0.038" },{ "et", "1","0.028" }};
			
			for(int i = 0; i< 3; i++){
				if(PlayerPrefs.GetString ("language").Equals(sizes[i,0]) && k == int.Parse (sizes[i,1])){
					t = float.Parse(sizes[i,2], System.Globalization.CultureInfo.InvariantCulture);
				}
			}
			
			go.transform.localScale = new Vector3(t ,t,0);
		}

		// The re-added BoxCollider is sized from the relabelled, rescaled text, so the Play tap
		// area matches it.
		Destroy (GameObject.Find ("Play").GetComponent<BoxCollider>());
		GameObject.Find ("Play").AddComponent<BoxCollider>();
	}
	/// <summary>
	/// A name not in the table changes nothing.
	/// </summary>
	public void changeLanguage(string objectName){
		for(int k=0;k<languages.GetLength(0);k++){
			if(languages[k,0].Equals(objectName)){
				lm.ChangeLanguage(languages[k,2]);
				PlayerPrefs.SetString("language", languages[k,2]);
				setTexts();
			}
		}
	}
	
	/// <summary>
	/// Clearing dialogShown after a short wait means a MenuButton handler running in the same
	/// moment as the closing tap still sees the dialog as shown.
	/// </summary>
	IEnumerator Off(){
		yield return new WaitForSeconds(0.01f);
		dialogShown = false;
	}
	
	public void showLanguages(bool b){
		if(b){
			dialogShown = true;
		}
		else{
			StartCoroutine("Off");
		}
		
		languageDialog.SetActive(b);
	}
	
	/// <summary>
	/// Waits until the 1.5 s gate move has finished, then loads scene 1 and asks a component on the
	/// Main Camera to show an interstitial.
	/// </summary>
	IEnumerator GoLevel2(){		
		yield return new WaitForSeconds(1.75f);	
		Application.LoadLevel(1);	
		GameObject.Find ("Main Camera").GetComponent<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
	}
	
	public void GoLevel(int level){
		gate.Play ();
		iTween.MoveBy(gatebottom, iTween.Hash("y", 1f, "time", 1.5f,"easetype", iTween.EaseType.easeInOutQuad));
		iTween.MoveBy(gatetop, iTween.Hash("y", 1f, "time", 1.5f,"easetype", iTween.EaseType.easeInOutQuad));
		PlayerPrefs.SetInt("level",level);
		StartCoroutine("GoLevel2");
	}
	
	public void PlayPressed() {	
		playpressed = true;		
	}
	
	// Use this for initialization
	void Start () {
		spinner1 = GameObject.Find ("spinner1");
		spinner2 = GameObject.Find ("spinner2");
	
		circle1 = spinner1.transform.FindChild("circle");
		circle2 = spinner2.transform.FindChild("circle");
	
		pump1 = circle1.FindChild("pump");
		pump2 = circle2.FindChild("pump");
	
		trigger1 = pump1.FindChild("trigger");
		trigger2 = pump2.FindChild("trigger");
	
		stuck = true;
		currentTrigger = trigger1;
		currentPump = pump1;
	
		// Languages must be active when the scene loads so Find can reach it; from here on it
		// appears only through showLanguages.
		languageDialog = GameObject.Find ("Languages");
		languageDialog.SetActive (false);
	
		camPos2 = GameObject.Find ("CamPos2").transform;
	
		gatetop = GameObject.Find ("gatetop");
		gatebottom = GameObject.Find ("gatebottom");
	
		// Both gate pieces move down one unit over 2 s; GoLevel moves them back up.
		iTween.MoveBy(gatebottom, iTween.Hash("y", -1f, "time",2f,"easetype", iTween.EaseType.easeInOutQuad));
		iTween.MoveBy(gatetop, iTween.Hash("y", -1f, "time",2f,"easetype", iTween.EaseType.easeInOutQuad));
	
		cam = Camera.main.transform;
	
		AudioSource[] a = GetComponents<AudioSource>();
		gate = a[0];
	
		ball = GameObject.Find ("Ball").transform;
	
		if(!PlayerPrefs.HasKey("levelUnlocked")) {
			PlayerPrefs.SetInt("levelUnlocked", 1);
		}
		int unlocked = PlayerPrefs.GetInt ("levelUnlocked");
	
		// Level buttons are objects named 1 to 24. With levelUnlocked at 3, buttons 4 to 24 get
		// the locked material.
		for(int i = 1;i<25;i++){
			if(i>unlocked){
				GameObject.Find (""+i).GetComponent<Renderer>().material  = levellocked;
			}
		}
		
		gate.Play ();
	}
	// Update is called once per frame
	void Update () {
	
		// Spinner 1 cocks once its circle's local y angle passes 300 and fires when it drops below
		// 180. Spinner 2 cocks below 170 and fires below 10. Firing releases the ball and restarts
		// stuckTimer.
		if(currentTrigger == trigger1){
			if(!cocking)
			{
				if(circle1.localEulerAngles.y > 300){ 
					cocking = true;
				}
			}
		
			if(cocking){
				if(circle1.localEulerAngles.y < 180){ 
					cocking = false;
					firing = true;
					stuck = false;
					stuckTimer = 0;
				}
			}
		}
		else{			
			if(!cocking) { 
				if(circle2.localEulerAngles.y < 170){ 					
					cocking = true;					
				}
			}
			else if(cocking){
				if(circle2.localEulerAngles.y > 360){
					cocking = false;
					firing = true;
					stuck = false;
					stuckTimer = 0;
				}
				else if(circle2.localEulerAngles.y < 10){ 
					cocking = false;
					firing = true;
					stuck = false;
					stuckTimer = 0;
				}
			}
		}
	
		// While cocking, the pump creeps out at 0.07 units per second; firing pulls it back at 5
		// per second and stops it at zero.
		if(cocking){
			v = new Vector3(Time.deltaTime * 0.07f,0,0);
			currentPump.localPosition += v;
		}
		
		if(firing){
			v = new Vector3(Time.deltaTime * 5f,0,0);
			currentPump.localPosition -= v;					
			if(currentPump.localPosition.x<0){
				currentPump.localPosition = new Vector3(0,0,0);
				firing = false;
			}
		}	
		
		spinv.z = Time.deltaTime * - 50f;
		circle1.Rotate ( spinv );
		circle2.Rotate ( spinv );	
	
		// After a release, the ball eases toward the other trigger by 25 × deltaTime of the
		// remaining gap each frame (about 42% at 60 fps). After 0.5 s it is held there and the
		// spinners swap roles.
		if(stuck){
			ball.position = currentTrigger.position;
			ball.rotation = currentTrigger.rotation;
		}
		else if(currentTrigger == trigger1){
			ball.position = Vector3.Lerp(ball.position,trigger2.position,Time.deltaTime * 25f);
			stuckTimer += Time.deltaTime;
			
			if(stuckTimer > 0.5f){
				stuck = true;
				cocking = false;
				currentTrigger = trigger2;
				currentPump = pump2;
			}
		}
		else{
			ball.position = Vector3.Lerp(ball.position,trigger1.position,Time.deltaTime * 25f);
			stuckTimer += Time.deltaTime;
			
			if(stuckTimer > 0.5f){
				cocking = false;
				stuck = true;
				currentTrigger = trigger1;
				currentPump = pump1;
			}
		}		
		
		if(playpressed){
			cam.position = Vector3.Lerp(cam.position, camPos2.position, Time.deltaTime * 2);
		}		
	}
}
