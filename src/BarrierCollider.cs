/*
 * Starts the train-destroy animation on the linked AnimationManager when a trigger collider named
 * "Engine" enters. Plain collisions are only logged.
 */
using UnityEngine;

public class BarrierCollider : MonoBehaviour
{

		public GameObject animation;



		void OnCollisionEnter (Collision collision)
		{

				Debug.Log ("Barrier Collision Occur with " + collision.gameObject.name);

		


		}



		void OnTriggerEnter (Collider collider)
		{
				Debug.Log ("Barrier on Trigger collision with " + collider.gameObject.name);
				if (collider.name == "Engine") {
						animation.GetComponent<AnimationManager> ().enableTrainDestroyAnimtaion ();
				}
		}
}
