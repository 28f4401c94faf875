using UnityEngine;

/// <summary>
/// A station of the level. A train stopped in its trigger checks in once the station is active;
/// at a last station that also starts the passenger animation.
/// </summary>
public class CheckTrainState : MonoBehaviour {

	public static event System.Action TrainCheckedInAtStation;

	public bool stationIsActive;
	public bool trainCheckedIn;
	public GameObject animation;
	private bool isLastStation;

	public void setStationActive (bool active) {
		stationIsActive = active;
	}

	public void setAsLastStation (bool last) {
		isLastStation = last;
	}

	void OnTriggerStay (Collider collider) {
		// The engine's train must stand still: speed 0.
		if (collider.name != "Engine" || !stationIsActive || trainCheckedIn || collider.GetComponentInParent<TrainManager> ().speed > 0.0f)
			return;
		Debug.Log ("Train checked in at " + gameObject.name);
		trainCheckedIn = true;
		if (TrainCheckedInAtStation != null)
			TrainCheckedInAtStation ();
		if (isLastStation && animation != null)
			animation.GetComponent<AnimationManager> ().enablePassengerAnimation ();
	}
}
