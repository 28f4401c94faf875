/*
 * Raises the static ShowWayPointerNotification event when a collider whose object is named
 * "Engine" enters this trigger, and draws a red cube the size of its BoxCollider in the editor.
 */
using UnityEngine;

public class StationWayPointer : MonoBehaviour {    

    public static event System.Action ShowWayPointerNotification;

    

    private void OnTriggerEnter(Collider collider)
    {
     
        Debug.Log("StationWayPointer: ======>  Object Entered " + gameObject.name + "'s trigger: " + collider.gameObject.name);

       
        if (collider.gameObject.name == "Engine")
        {
            if (ShowWayPointerNotification != null)
                ShowWayPointerNotification();
        }
    }

	void OnDrawGizmos()
	{
		
		Gizmos.color=Color.red;
		
		Gizmos.DrawCube (this.transform.position, this.transform.GetComponent<BoxCollider>().size);
		
		
	}
}
