/*
 * Moves passengers between the train and the platform with iTween and counts the tweens that
 * finish. Awake snapshots the starting positions, and OnEnable restores them. startMovement walks
 * train passengers to trainTargetPosition, while platform passengers appear at that point and walk
 * to their own targets, with staggered durations. Each finished tween calls movementComplete,
 * which compares the tally against the total passenger count.
 */
using UnityEngine;

public class CivilianControl : MonoBehaviour
{
		public GameObject[] trainPassengers;
		public GameObject[] platformPassengers;
		public Transform trainTargetPosition;
		public Transform[] platformTargetPositions;
		public Vector3[] trainPassengerPositions;
		public Vector3[] platformPassengerPositions;
		public int movementCount;

		public void startMovement ()
		{
				Debug.Log ("Start Movement Function Called");
				movementCount = 0;
				float time = 0;
				// Train passengers take 5, 7, 9… seconds, each 2 s slower than the one before.
				for (int index = 0; index < trainPassengers.Length; index ++) {
						trainPassengers [index].GetComponent<Animator> ().SetFloat ("speed", 0.1f);

						iTween.MoveTo (trainPassengers [index], iTween.Hash ("position", trainTargetPosition.position, "time", 5f + time, "oncomplete", "movementComplete", "oncompletetarget", this.transform.gameObject));
						time += 2f;
				}


				time = 0;
				for (int index = 0; index < platformPassengers.Length; index ++) {

						platformPassengers [index].SetActive (true);
						// Platform passengers start at the train's target point, so they appear to
						// step out of the train. They take 20, 21.5, 23… seconds.
						platformPassengers [index].transform.position = trainTargetPosition.position;
						platformPassengers [index].GetComponent<Animator> ().SetFloat ("speed", 0.1f);
	
						iTween.MoveTo (platformPassengers [index], iTween.Hash ("position", platformTargetPositions [index].position, "time", 20f + time, "oncomplete", "movementComplete", "oncompletetarget", this.transform.gameObject)); 
						time += 1.5f;

				}
		}

		void OnEnable ()
		{
				resetPositions ();
		}

		public void resetPositions ()
		{
				Debug.Log ("CivilianControl: resetPositions");
				for (int index = 0; index < trainPassengers.Length; index ++) {
						trainPassengers [index].transform.position = trainPassengerPositions [index];
						platformPassengers [index].transform.position = platformPassengerPositions [index];
				}


		}

		void Awake ()
		{
				Debug.Log ("CivilianControl: Awake");
				// Positions are captured only when the array is empty, so positions filled in
				// through the inspector are kept.
				if (trainPassengerPositions.Length == 0) {
						trainPassengerPositions = new Vector3[trainPassengers.Length];
						platformPassengerPositions = new Vector3[platformPassengers.Length];

						for (int index = 0; index < trainPassengers.Length; index ++) {
								trainPassengerPositions [index] = trainPassengers [index].transform.position;
								platformPassengerPositions [index] = platformPassengers [index].transform.position;
						}
				}
		}

		public void movementComplete ()
		{
				Debug.Log ("movementComplete Called");
				movementCount ++;
				// Reached once every train and platform tween has reported; so far it only logs.
				if (movementCount >= trainPassengers.Length + platformPassengers.Length) {
						Debug.Log ("All Passengers reached to the destinations");

				}


		}
}
