/*
 * Sets the train's speed each frame from the accelerate and decelerate flags, mirrors it in the
 * engine volume and the speed bar, and pushes it to every wagon's TrainWayPointFollow; it also
 * toggles the lights object.
 */
using UnityEngine;

public class TrainManager : MonoBehaviour {
	public GameObject[] wagons;
	public CameraManager cameraManager;
	public AudioSource trainAudio;
	public GameObject lights;
	public bool lightsOn;

	public float speed ;
	public bool accelrateTrain ;
	public bool deAccelrateTrain ;
	public float maximumSpeed = 10.0f;
	public Transform speedBar;
	public GameObject hornButton;
	private bool blinkAnimation=true;


	void Start () {
		
	}

	void Update () {

		Accelrate ();
	}

	private void Accelrate(float factor=0.0f){

		if (factor > 0.0f) {

			speed=factor*speed*Time.deltaTime;

		} else {

			if (accelrateTrain) {
				deAccelrateTrain=false;
				// Speed changes by 100 units per second, so with the default maximum of 10 the cap
				// is reached in about a tenth of a second.
				speed += 100.0f * Time.deltaTime;

				// The horn button's blink plays once per acceleration and is re-armed only when
				// deceleration brings the speed to zero.
				if(blinkAnimation){
					Debug.Log ("Playing Horn Blink Animation");
					blinkAnimation=false;
					hornButton.GetComponent<Animation>().Play();
				}

				if (speed > maximumSpeed) {

					speed = maximumSpeed;
				}

			} else if (deAccelrateTrain) {
				accelrateTrain=false;
				speed -= 100f * Time.deltaTime;

				if(speed<0.0f){
					speed=0.0f;
					blinkAnimation=true;
					Debug.Log ("restting Horn Blink Animation");
				}


                }

			// A speed of 5 with a maximum of 10 gives 0.5 for both the engine volume and the bar's
			// X scale.
			float scale_Factor = speed / maximumSpeed;
			this.trainAudio.volume = scale_Factor;

			speedBar.localScale = new Vector3 (scale_Factor, speedBar.localScale.y, speedBar.localScale.z);

		}

		for (int i = 0; i < wagons.Length; i++) {

			wagons [i].GetComponent<TrainWayPointFollow> ().speed = speed;
		}
	}

	public void toggleTrainLights(){

		if (lightsOn) {

			lights.SetActive(false);		
			lightsOn=false;
		} else {

			lights.SetActive(true);	
			lightsOn=true;
		}

	}





}
