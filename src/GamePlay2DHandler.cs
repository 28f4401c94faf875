/*
 * Drives the 2D in-game HUD. Start wires the touch-down events of the pause, camera, light and
 * horn buttons, and while the object is enabled it listens to the static waypoint, stop-at-station
 * and crossing notifications, playing the matching dialogue's Animation when one fires. Each
 * button action works on trains.selectedTrain, reaching its TrainManager to change cameras, toggle
 * lights or play horn audio. Pausing is split: pauseButtonClicked plays the show clip, while
 * PauseGame stops time, mutes the selected train's AudioListener and sets gamePaused. resumeGame
 * or a second click reverses that, and Update re-arms the horn three seconds after it plays.
 */
using UnityEngine;

public class GamePlay2DHandler : MonoBehaviour {
	public GameObject wayPointerDialouge;
	public GameObject stopAtStationDialouge;
	public GameObject crossingAheadDialouge;
	public AudioClip hornClip;
	public TrainSelector trains;

	private AudioListener aListener;
	private bool isLightOn = false;
	public GameObject pauseDialouge;
	public ButtonScriptMTouch pauseButton;
	public ButtonScriptMTouch cameraButton;
	public ButtonScriptMTouch lightButton;
	public ButtonScriptMTouch HornButton;

	public AnimationClip showAnimation;
	public AnimationClip hideAnimation;

	private bool gamePaused = false;
	private bool timerEnabled = false;
	/// <summary>
	/// Horn cooldown in seconds; Update counts it down only while shouldplayHorn is false, then
	/// resets it to 3.
	/// </summary>
	private float  timer=3.0f;
	
	private bool shouldplayHorn=true;
	
	void Start () {

		pauseButton.TouchDown_Click_Event+=pauseButtonClicked;
		cameraButton.TouchDown_Click_Event += cameraButtonAction;
		HornButton.TouchDown_Click_Event += hornButtonAction;
		lightButton.TouchDown_Click_Event += lightButtonAction;
		
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the static events from calling this
	/// handler while the object is disabled.
	/// </summary>
	void OnEnable()
	{
		Debug.Log("GamePlay 2D: OnEnable");

		StationWayPointer.ShowWayPointerNotification += showWayPointer;
		StationStopPointer.ShowStopAtStationNotification += showStopDialouge;
		CrossingAheadScript.ShowCrossingAheadNotification += showCrossingDialouge;
	}

	/// <summary>
	/// The countdown uses scaled Time.deltaTime, so the cooldown halts while Time.timeScale is 0
	/// during a pause.
	/// </summary>
	void Update(){
		if (!shouldplayHorn) {
			timer-=Time.deltaTime;
			if(timer<0.0f){
				timer=3.0f;
				shouldplayHorn=true;
			}
		}
		
	}

	void showWayPointer(){

		Debug.Log("Show Waypointer Dialoug");
		wayPointerDialouge.GetComponent<Animation> ().Play ();
		
	}
	
	void showStopDialouge(){

		Debug.Log("Show showStopDialouge Dialoug");
		stopAtStationDialouge.GetComponent<Animation> ().Play ();
	}


	void showCrossingDialouge(GameObject obj){

		Debug.Log("Show showCrossingDialouge Dialoug");
		crossingAheadDialouge.GetComponent<Animation> ().Play ();
	}

	void pauseButtonClicked(GameObject go){

		// When not paused, this branch only plays the show clip; time, sound and gamePaused change
		// in PauseGame.
		if (!gamePaused) {			

			pauseDialouge.GetComponent<Animation>().clip=showAnimation;
			pauseDialouge.GetComponent<Animation>().Play();
				


			} else {
			// Time and sound are restored before the hide animation plays.
			Time.timeScale=1;
			aListener.enabled=true;
			pauseDialouge.GetComponent<Animation>().clip=hideAnimation;
			pauseDialouge.GetComponent<Animation>().Play();

			gamePaused=false;
			}


		
		
	}

	public void PauseGame(){

		// Caches the selected train's AudioListener in aListener, which resumeGame and the resume
		// branch of pauseButtonClicked later re-enable.
		aListener = trains.selectedTrain.GetComponentInChildren<AudioListener>();
		aListener.enabled=false;
		Time.timeScale=0;
		gamePaused=true;

	}

	public void resumeGame(){
		Time.timeScale=1;
		pauseDialouge.GetComponent<Animation>().clip=hideAnimation;
		pauseDialouge.GetComponent<Animation>().Play();
		gamePaused=false;
		aListener.enabled=true;
	}

	void cameraButtonAction(GameObject obj){

		Debug.Log ("Changin Camera");
		trains.selectedTrain.GetComponent<TrainManager>().cameraManager.changeCamera ();

	}

	void hornButtonAction(GameObject obj){
		
		
		Debug.Log ("Playing Horn");
		// The horn plays on the AudioSource of the current camera object, not on the train object
		// itself.
		AudioSource trainHornAudioSource= trains.selectedTrain.GetComponent<TrainManager>().cameraManager.getCameraObject().GetComponent<AudioSource>();

		// The horn plays only if that source is silent and the cooldown has run out; a second
		// press one second later is ignored.
		if (!trainHornAudioSource.isPlaying && shouldplayHorn) {
			shouldplayHorn=false;
			trainHornAudioSource.PlayOneShot (hornClip);
		}
	}

	void lightButtonAction(GameObject obj){
						
		trains.selectedTrain.GetComponent<TrainManager>().toggleTrainLights();

		//swipping sprites
		if (trains.selectedTrain.GetComponent<TrainManager>().lightsOn) {				
			
			lightButton.GetComponent<SpriteRenderer>().sprite = Resources.Load("2D/Buttons/Headlight-on",typeof(Sprite)) as Sprite;
		} else {			
			
			lightButton.GetComponent<SpriteRenderer>().sprite = Resources.Load("2D/Buttons/Headlight-off",typeof(Sprite)) as Sprite;	
		}

		
	}

	void OnDisable()
	{
		StationWayPointer.ShowWayPointerNotification -= showWayPointer;  
		StationStopPointer.ShowStopAtStationNotification -= showStopDialouge;  
		CrossingAheadScript.ShowCrossingAheadNotification -= showCrossingDialouge;
	}
}
