using UnityEngine;

public class TireRotaionScript : MonoBehaviour
{
	
		public GameObject[] tires;
		private TrainManager tManager;

		// Use this for initialization
		void Start ()
		{
				// The TrainManager must be on this object's grandparent.
				tManager = transform.parent.parent.GetComponent<TrainManager> ();
		}
// Update is called once per frame
		void FixedUpdate ()
		{

				// The tires turn 10 degrees per physics step, and only while the train's speed is
				// above zero.
				if (tManager.speed <= 0)
						return;
				for (int index = 0; tires != null && index < tires.Length; index ++)
						tires [index].transform.Rotate (new Vector3 (10, 0, 0));
		}
		

}
