using UnityEngine;

public class CameraManager : MonoBehaviour {

	private int selectedCamera=0;
	public GameObject [] camers;

	// Use this for initialization
	void Start () {
	    
		selectedCamera=0;

		// Every camera is turned off and then the first is turned on. camers must have at least
		// one entry.
		for(int index=0;index<camers.Length;index++)
			camers[index].SetActive(false);
		
		//set first camera active
		camers[selectedCamera].SetActive(true);

	}

	// Update is called once per frame
	void Update () {}	
	
	public void changeCamera() {
		camers[selectedCamera].SetActive(false);
		// After the last camera, the index wraps back to 0.
		selectedCamera=(selectedCamera+1) % camers.Length;
		camers[selectedCamera].SetActive (true);
	}


	public GameObject getCameraObject() {
		return camers[selectedCamera].gameObject;

	}
	


}
