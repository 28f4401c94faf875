using UnityEngine;

public class InterChangeActivator : MonoBehaviour {

	public GameObject indicator;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Shown once the last wagon leaves the trigger; never hidden here.
	/// </summary>
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "lastWagon")
			indicator.SetActive(true);
	}
}
