/*
 * Shows the vehicle picked in the 1-based "Truck" preference, so a value of 1 selects trains[0],
 * and opens its doors to start the passenger walk. startPassengerAnimation puts the walk target
 * beside the first door and slides that door 1.5 units along z. When that slide completes, iTween
 * calls startPassenger, which hands off to CivilianControl.startMovement.
 */
using UnityEngine;

public class PassengerAnimationManager : MonoBehaviour
{
		public CivilianControl cControl;
		public GameObject[] trains;
		public GameObject[] doors;

		void Start ()
		{
				int selectedTrain = PlayerPrefs.GetInt ("Truck");
				Debug.Log ("PassengerAnimation: Selecteced vehicle " + selectedTrain);
				trains [selectedTrain - 1].SetActive (true);
				doors = trains [selectedTrain - 1].GetComponent<DoorsManager> ().doors;
		}
	
		void OnEnable ()
		{
				// OnEnable runs before Start on the first activation, so it reads the preference
				// directly instead of the cached doors.
				trains [PlayerPrefs.GetInt ("Truck") - 1].GetComponent<DoorsManager> ().resetDoorsPosition ();
		}

		public void startPassenger ()
		{
				Debug.Log ("Start Passenger");

				cControl.startMovement ();

		}

		public void startPassengerAnimation ()
		{
				Debug.Log ("PassengerAnimation: startPassengerAnimation");
				cControl.trainTargetPosition.position = doors [0].transform.position +transform.TransformDirection (1.5f, -1f, 0f);
				iTween.MoveTo (doors [0], iTween.Hash ("position", new Vector3 (doors [0].transform.position.x, doors [0].transform.position.y, doors [0].transform.position.z + 1.5f), "time", 5, "oncomplete", "startPassenger", "oncompletetarget", this.transform.gameObject));
				if (doors.Length > 1) {
						iTween.MoveTo (doors [1], iTween.Hash ("position", new Vector3 (doors [1].transform.position.x, doors [1].transform.position.y, doors [1].transform.position.z - 1.5f)));
				}
		}
}
