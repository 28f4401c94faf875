using UnityEngine;

public class CrossingAheadScript : MonoBehaviour {
		/// <summary>
		/// This event is static, so every crossing trigger raises the same event.
		/// </summary>
		public static event System.Action<GameObject> ShowCrossingAheadNotification;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider collider) {
		Debug.Log("Object Entered "+this.gameObject.name+"'s trigger: "+collider.gameObject.name);
		// Only the object named "Engine" raises it, and nothing happens when there are no
		// subscribers.
		if(collider.gameObject.name=="Engine" && ShowCrossingAheadNotification!=null)
			ShowCrossingAheadNotification(collider.gameObject);

	}

	//For object visualization on scene
	void OnDrawGizmos(){
		Gizmos.color = Color.black;
		// The gizmo needs a BoxCollider on the same object.
		Gizmos.DrawCube( transform.position, GetComponent<BoxCollider>().size);
	}

}
