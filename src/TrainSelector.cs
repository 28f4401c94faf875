using UnityEngine;

/// <summary>
/// Activates and selects the train that the "Truck" preference picks. The value is 1-based: 1
/// selects trains[0].
/// </summary>
public class TrainSelector : MonoBehaviour {
	public GameObject[] trains;
	public GameObject selectedTrain;

	void Awake () {
		selectedTrain = trains [PlayerPrefs.GetInt ("Truck") - 1];
		selectedTrain.SetActive (true);
	}
}
