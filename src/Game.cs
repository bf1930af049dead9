/*
 * Runs one level of a ball course in which the ball passes through an ordered list of stations
 * (currentobjects), each paired by index with a camera spot and a drop height found by scene name.
 * nextPosition moves to the next station, and holding stations pin the ball to a trigger point
 * every frame. The on-screen button or the A key drives that station's component through
 * ButtonPressed and ButtonLifted, and the release hands the ball to physics. Once released,
 * falling below the station's drop height calls Fail, while Win parks the ball and later saves
 * progress and changes scene through exitPressed and Go. Start must run first, since it fills the
 * position arrays, sound sources and ball reference.
 */
using UnityEngine;
using System.Collections;

public class Game : MonoBehaviour {
	
	/// <summary>
	/// Set by Win and never cleared, so Update stops moving the camera for the rest of the scene.
	/// </summary>
	private bool finishCam;
	private bool followCam;
	private bool failed;
	/// <summary>
	/// True makes Go return to scene 0; only DelayWin clears it, so a completed level advances
	/// instead.
	/// </summary>
	private bool exitBool = true;
	/// <summary>
	/// True while the ball is under physics; gates the fall check in Update and the clink in
	/// Collide.
	/// </summary>
	private bool released;
	/// <summary>
	/// Base force read once by each launcher and hammer head in its Start.
	/// </summary>
	public int maxPower;

	/// <summary>
	/// Number of CamPosN and DropN scene object pairs, numbered from 1; a missing one makes Start
	/// fail on a null reference.
	/// </summary>
	public int positions;
	private Transform[] camPos;
	private Transform[] dropPos;
	/// <summary>
	/// Stays -1 until Start's first nextPosition call moves it to 0.
	/// </summary>
	public int currentPos  = -1;
	private Transform cam;
	/// <summary>
	/// Makes ButtonLifted release the ball once per press; ButtonPressed clears it.
	/// </summary>
	private bool fired;
	private AudioSource pump1;
	private AudioSource pump2;
	private AudioSource metal;
	private AudioSource win;
	private AudioSource exit;
	private AudioSource clink;
	private AudioSource fail;
	private AudioSource gate;
	private Button button;

	/// <summary>
	/// While true, Update copies magnetZone's position and rotation onto the ball every frame.
	/// </summary>
	private bool stuck;
	private Transform ball;
	/// <summary>
	/// Stations in play order; behaviour is chosen by each GameObject's exact name, so renaming one
	/// in the scene changes how Game treats it.
	/// </summary>
	public GameObject[] currentobjects;
	private Transform magnetZone;
	private GameObject gatetop;
	private GameObject gatebottom;
	private GameObject gui;
	void Awake () {
		button = GameObject.Find("Button").GetComponent<Button>();
		gui = GameObject.Find("GUI");
		// GameObject.Find only locates active objects, so the GUI is looked up before it is
		// hidden; ShowGUI shows it again.
		gui.SetActive(false);
	}

	void Start () {
		gatetop = GameObject.Find("gatetop");
		gatebottom = GameObject.Find("gatebottom");
		// Lowers both gate halves by one unit over two seconds as the level opens; exitPressed
		// raises them by the same amount.
		iTween.MoveBy(gatebottom,iTween.Hash("y",-1f,"time",2f,"easetype",iTween.EaseType.easeInOutQuad));
		iTween.MoveBy(gatetop,iTween.Hash("y",-1f,"time",2f,"easetype",iTween.EaseType.easeInOutQuad));
		
		camPos = new Transform[positions];
		dropPos = new Transform[positions];
		// Scene names are 1-based: index 0 pairs with CamPos1 and Drop1.
		for(int i=0;i<positions;i++){
			camPos[i] = GameObject.Find("CamPos"+(i+1)).transform;
			dropPos[i] = GameObject.Find("Drop"+(i+1)).transform;
		}
		cam = Camera.main.transform;
		cam.position = camPos[0].position;
		// Sound roles follow component order on this GameObject, so at least eight AudioSources
		// must be attached in the order read below.
		AudioSource[] audios = this.GetComponents<AudioSource>();
		pump1 = audios[0];
		pump2 = audios[1];
		metal = audios[2];
		win = audios[3];
		exit = audios[4];
		clink = audios[5];
		fail = audios[6];
		gate = audios[7];
		ball = GameObject.Find("Ball").transform;
		// Moves currentPos from -1 to 0 and sets up the first station; at index 0 no metal sound
		// plays and the button is left as it is.
		nextPosition();
		gate.Play();
		StartCoroutine(ShowGUI());
	}
	/// <summary>
	/// Shows the GUI one second after Start, while the gates are still opening.
	/// </summary>
	IEnumerator ShowGUI(){
		yield return new WaitForSeconds(1);
		gui.SetActive(true);
	}
	/// <summary>
	/// Shared by the GUI exit and DelayWin; the gates rise over 1.5 s and Go waits 1.75 s, so the
	/// scene changes after the animation ends.
	/// </summary>
	public void exitPressed(){
		gui.SetActive(false);
		gate.Play();
		iTween.MoveBy(gatebottom,iTween.Hash("y",1f,"time",1.5f,"easetype",iTween.EaseType.easeInOutQuad));
		iTween.MoveBy(gatetop,iTween.Hash("y",1f,"time",1.5f,"easetype",iTween.EaseType.easeInOutQuad));
		StartCoroutine(Go());
	}
	IEnumerator Go(){
		yield return new WaitForSeconds(1.75f);
		if(exitBool){
			Application.LoadLevel(0);
		}else{
			// Example: with level 5 stored, level becomes 6, levelUnlocked rises to 6 if it was
			// lower, and scene 1 loads; at level 24 it returns to scene 0 without saving.
			int levelNo = PlayerPrefs.GetInt("level");
			if(levelNo==24){
				Application.LoadLevel(0);
			}else{
				PlayerPrefs.SetInt("level",levelNo+1);
				if(PlayerPrefs.GetInt("levelUnlocked")<levelNo+1){
					PlayerPrefs.SetInt("levelUnlocked",levelNo+1);
				}
				Application.LoadLevel(1);
			}
		}
		// Looks up the ads component on the object named Main Camera; an interstitial appears only
		// if one has finished loading.
		GameObject.Find("Main Camera").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
	}
	/// <summary>
	/// Puts the ball back at StartPos, rewinds every station by name and restarts from station 0
	/// without calling nextPosition.
	/// </summary>
	public void resetPressed(){
		followCam = false;
		currentPos = 0;
		failed=false;
		ball.position = GameObject.Find("StartPos").transform.position;
		button.SetDisabled(false);
		stuck = false;
		released=false;
		fired = false;
		// Only the Z position stays locked, so the ball starts from rest and moves freely in the
		// plane under gravity.
		ball.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
							ball.GetComponent<Rigidbody>().useGravity = true;
							ball.GetComponent<Rigidbody>().velocity= Vector3.zero;
							ball.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		// Re-enables the pump trigger colliders of spinner, arm, arm2 and lift, and calls the
		// reset method of arm, launcher2, hammer, lift and gate; any other name is left untouched.
		for(int j=0;j<currentobjects.Length;j++){
			if(currentobjects[j].name.Equals("spinner")){
				currentobjects[j].transform.FindChild("circle/pump/trigger").GetComponent<Collider>().enabled = true;
			}else if(currentobjects[j].name.Equals("arm")){
				currentobjects[j].transform.FindChild("handle/cube/pump/trigger").GetComponent<Collider>().enabled = true;
				currentobjects[j].GetComponent<Arm>().resetArm();
			}else if(currentobjects[j].name.Equals("arm2")){
				currentobjects[j].transform.FindChild("handle/cube/pump/trigger").GetComponent<Collider>().enabled = true;
			}else if(currentobjects[j].name.Equals("launcher2")){
				
				currentobjects[j].GetComponent<Launcher2>().resetPump();
			}else if(currentobjects[j].name.Equals("hammer")){
				currentobjects[j].GetComponent<Hammer>().ResetHammer();
			}else if(currentobjects[j].name.Equals("lift")){
				currentobjects[j].transform.FindChild("pump/trigger").GetComponent<Collider>().enabled = true;
				currentobjects[j].GetComponent<Lift>().resetLift();
			}else if(currentobjects[j].name.Equals("gate")){
				currentobjects[j].GetComponent<Gate>().ResetGate();
			}
			
		}
		// At station 0 only a launcher3 holds the ball again, and magnetZone is set for it here;
		// any other first station leaves the ball released.
		if(currentobjects[currentPos].name.Equals("launcher3")){
			magnetZone = currentobjects[currentPos].transform.FindChild("pump/trigger");
			stuck = true;
			released=false;
		}else{
			stuck = false;
			released=true;
		}
	}
	
	/// <summary>
	/// currentPos is pre-incremented, so callers must not call this after the last station.
	/// </summary>
	public void nextPosition(){
		followCam = false;
		
		// spinner, arm, arm2, lift and launcher3 hold the ball at their trigger child; arm and
		// lift also start their own motion.
		if(currentobjects[++currentPos].name.Equals("spinner")){
			magnetZone = currentobjects[currentPos].transform.FindChild("circle/pump/trigger");
			stuck = true;
			released=false;
		}else if(currentobjects[currentPos].name.Equals("arm")){
			magnetZone = currentobjects[currentPos].transform.FindChild("handle/cube/pump/trigger");
			currentobjects[currentPos].GetComponent<Arm>().move = true;
			stuck = true;
			released=false;
		}else if(currentobjects[currentPos].name.Equals("arm2")){
			magnetZone = currentobjects[currentPos].transform.FindChild("handle/cube/pump/trigger");
			stuck = true;
			released=false;
		}else if(currentobjects[currentPos].name.Equals("lift")){
			magnetZone = currentobjects[currentPos].transform.FindChild("pump/trigger");
			currentobjects[currentPos].GetComponent<Lift>().move = true;
			stuck = true;
			released=false;
		}else if(currentobjects[currentPos].name.Equals("launcher3")){
			magnetZone = currentobjects[currentPos].transform.FindChild("pump/trigger");
			stuck = true;
			released=false;
		}else if(currentobjects[currentPos].name.Equals("hammer")||currentobjects[currentPos].name.Equals("gate")){
			stuck = false;
			released=true;
			
		}else{
			stuck = false;
			
		}
		if(stuck){
			if(currentPos!=0){
				metal.Play();
			}
			// Locking rotation and turning gravity off keeps physics from fighting the per-frame
			// pinning in Update.
			ball.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezeRotationZ;
			ball.GetComponent<Rigidbody>().useGravity = false;
		}
		
		// Later stations re-enable the button that ButtonLifted disabled; at station 0 it keeps
		// its current state.
		if(currentPos!=0){
			button.SetDisabled(false);
		}
	}
	
	
	
	
	//PUMP
	public void ButtonPressed(){
		// Clearing fired lets the next ButtonLifted perform a release again.
		fired = false;
		
		// Pump stations start pulling back and play the pump sound; hammer and gate just start
		// moving, with no sound.
		if(currentobjects[currentPos].name.Equals("launcher")){
			currentobjects[currentPos].GetComponent<Launcher>().pressed = true;
			pump1.Play();
		}else if(currentobjects[currentPos].name.Equals("launcher4")){
			currentobjects[currentPos].GetComponent<Launcher4>().pressed = true;
			pump1.Play();
		}else if(currentobjects[currentPos].name.Equals("launcher3")){
			currentobjects[currentPos].GetComponent<Launcher3>().pressed = true;
			pump1.Play(); 
		}else if(currentobjects[currentPos].name.Equals("spinner")){
			currentobjects[currentPos].GetComponent<Spinner>().pressed = true;
			pump1.Play(); 
		}else if(currentobjects[currentPos].name.Equals("lift")){
			currentobjects[currentPos].GetComponent<Lift>().pressed = true;
			pump1.Play(); 
		}else if(currentobjects[currentPos].name.Equals("launcher2")){
			// launcher2 fires on press: ButtonLifted sets its flag and releases the ball at once,
			// and the later key-up finds fired set and does nothing.
			ButtonLifted();
		}else if(currentobjects[currentPos].name.Equals("arm")){
			currentobjects[currentPos].GetComponent<Arm>().pressed = true;
			pump1.Play(); 
		}else if(currentobjects[currentPos].name.Equals("arm2")){
			currentobjects[currentPos].GetComponent<Arm2>().pressed = true;
			pump1.Play(); 
		}else if(currentobjects[currentPos].name.Equals("hammer")){
			currentobjects[currentPos].GetComponent<Hammer>().pressed = true;
			
		}else if(currentobjects[currentPos].name.Equals("gate")){
			currentobjects[currentPos].GetComponent<Gate>().pressed = true;
		}
	}
	/// <summary>
	/// Reached from the button or key release, or from a launcher whose pump hit its limit;
	/// whichever call comes second finds fired set and does nothing.
	/// </summary>
	public void ButtonLifted(){
		if (!fired){
			if(currentobjects[currentPos].name.Equals("launcher")){
				currentobjects[currentPos].GetComponent<Launcher>().pressed = false;
				
			}else if(currentobjects[currentPos].name.Equals("launcher4")){
				currentobjects[currentPos].GetComponent<Launcher4>().pressed = false;
			}else if(currentobjects[currentPos].name.Equals("launcher3")){
				currentobjects[currentPos].GetComponent<Launcher3>().pressed = false;
			}else if(currentobjects[currentPos].name.Equals("spinner")){
				currentobjects[currentPos].GetComponent<Spinner>().pressed = false;
			}else if(currentobjects[currentPos].name.Equals("lift")){
				currentobjects[currentPos].GetComponent<Lift>().pressed = false;
			}else if(currentobjects[currentPos].name.Equals("launcher2")){
				// Unlike the others, launcher2 starts moving when pressed becomes true.
				currentobjects[currentPos].GetComponent<Launcher2>().pressed = true;
			}else if(currentobjects[currentPos].name.Equals("arm")){
				currentobjects[currentPos].GetComponent<Arm>().pressed = false;
			}else if(currentobjects[currentPos].name.Equals("arm2")){
				currentobjects[currentPos].GetComponent<Arm2>().pressed = false;
			}else if(currentobjects[currentPos].name.Equals("hammer")||currentobjects[currentPos].name.Equals("gate")){
				// hammer and gate skip the release below, so the button stays enabled and fired
				// stays false.
				return;
			}
			// Any name not matched above still falls through to this release.
			pump1.Stop();
			pump2.Play();
			fired = true;
			button.SetDisabled(true);
			// Rotation is unlocked and gravity restored, so the ball flies under physics from the
			// spot where it was pinned.
			ball.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
			ball.GetComponent<Rigidbody>().useGravity = true;
			stuck = false;
			released=true;
		}
	}
	
	
	
	/// <summary>
	/// Switches Update to chasing the ball; nextPosition, Win and Fail switch back to the fixed
	/// station camera.
	/// </summary>
	public void CameraFollow(){
		followCam = true;
	}
	
	
	void Update () {
		//Pump
		if(Input.GetKeyDown(KeyCode.A)){
			ButtonPressed();
		}else if(Input.GetKeyUp(KeyCode.A)){
			ButtonLifted();
		}
		
		// Fail runs at most once until resetPressed clears failed. Example: with Drop2 at y = -3,
		// a released ball at station 1 that reaches y = -3.1 fails.
		if(released&&!failed){
			if(ball.position.y < dropPos[currentPos].position.y){
				Fail();
			}
		}
		if(currentPos>-1&&!finishCam){
			if(followCam){
				// Lerp by a fraction of frame time eases toward the target; at 60 fps following
				// closes about 3.3% of the gap per frame, and the station view about 1.7%.
				cam.position = Vector3.Lerp(cam.position,new Vector3(ball.position.x,ball.position.y,cam.position.z),Time.deltaTime*2);
			}else{
				cam.position = Vector3.Lerp(cam.position,camPos[currentPos].position,Time.deltaTime);
			}
		}
		// Pinning here overrides any movement physics applied to the ball this frame.
		if(stuck){
			ball.position = magnetZone.position;
			ball.rotation = magnetZone.rotation;
		}
	}
	/// <summary>
	/// One second after Win plays the win sound, and a second later leaves through Go as a
	/// completed level.
	/// </summary>
	IEnumerator DelayWin(){
		yield return new WaitForSeconds(1);
		win.Play();
		yield return new WaitForSeconds(1);
		exitBool = false;
		exitPressed();
	}
	/// <summary>
	/// Clinks only once the ball is released, pitched by its speed: 1.5 gives 0.25 + 0.5 = 0.75,
	/// 0.6 gives 0.45 and clamps to 0.5, and 4 clamps to 1.25.
	/// </summary>
	public void Collide(){
		if(released){
			clink.pitch  = Mathf.Clamp(0.25f+ball.GetComponent<Rigidbody>().velocity.magnitude/3,0.5f,1.25f);
			clink.Play();
		}
	}
	/// <summary>
	/// Freezing every axis keeps the ball at FinishPosition, and finishCam stops further camera
	/// movement.
	/// </summary>
	public void Win(){
		followCam = false;
		finishCam = true;
		ball.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionY|RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationZ;
		ball.transform.position = GameObject.Find("FinishPosition").transform.position;
		exit.Play();
		StartCoroutine(DelayWin());
	}

	/// <summary>
	/// Only plays the sound and stops following; play continues until reset or exit.
	/// </summary>
	public void Fail(){
		followCam = false;
		failed = true;
		fail.Play();
	}
}
