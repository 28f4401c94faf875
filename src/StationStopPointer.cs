using UnityEngine;

public class StationStopPointer : MonoBehaviour {

	public static event System.Action ShowStopAtStationNotification;

	void OnTriggerEnter (Collider collider) {
		Debug.Log ("StationStopPointer: Object Entered " + gameObject.name + "'s trigger: " + collider.gameObject.name);
		// Only the collider named "Engine" raises it, as at the way pointers.
		if (collider.gameObject.name == "Engine" && ShowStopAtStationNotification != null)
			ShowStopAtStationNotification ();
	}
}
