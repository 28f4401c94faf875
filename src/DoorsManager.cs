/*
 * Moves each door back to its matching transform in doorsInitPosition; the two arrays are paired
 * by index.
 */
using UnityEngine;

public class DoorsManager : MonoBehaviour
{

		public Transform[] doorsInitPosition;
		public GameObject[] doors;
	


		public void resetDoorsPosition ()
		{

				for (int index = 0; index < doors.Length; index ++) {

						doors [index].transform.position= doorsInitPosition [index].position;
				}


		}
}
