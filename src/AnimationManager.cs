/*
 * Switches between a set of normal scene objects and one of two animation objects.
 * enablePassengerAnimation hides gameObjects and shows animations[0], and a coroutine restores
 * both after 20 seconds. enableTrainDestroyAnimtaion hides gameObjects and shows animations[1]
 * with no restore step.
 */
using UnityEngine;
using System.Collections;


public class AnimationManager : MonoBehaviour
{
		public GameObject[] gameObjects;
		public GameObject[] animationObjects;
		public GameObject[] trains;
		public bool animationAlreadyRun;
		public GameObject[] animations;
		// Use this for initialization
		void Start()
		{

		}
		/// <summary>
		/// A null gameObjects array skips the loop entirely.
		/// </summary>
		public void setEnable (bool sEnable)
		{
				for (int index = 0; gameObjects != null && index < gameObjects.Length; index ++) {
						Debug.Log ("Animation Enable: " + gameObjects [index].name);
						gameObjects [index].SetActive (sEnable);
				}

		}

		public void enablePassengerAnimation ()
		{
				Debug.Log ("enablePassengerAnimation");
				this.transform.gameObject.SetActive (true);
				animations [0].SetActive (true);
				setEnable (false);
				// The coroutine can only start on an active object, so the SetActive(true) above
				// must come first.
				StartCoroutine (disableAnimations ());
		}

		public void enableTrainDestroyAnimtaion ()
		{
				Debug.Log ("enableTrainDestroyAnimtaion");
				this.transform.gameObject.SetActive (true);
				setEnable (false);
				animations [1].SetActive (true);
		}

		void OnDisable ()
		{
				animationAlreadyRun = true;
		}



		IEnumerator disableAnimations ()
		{
				yield return new WaitForSeconds (20);
				this.transform.gameObject.SetActive (false);
				animations [0].SetActive (false);
				setEnable (true);
		}
}
