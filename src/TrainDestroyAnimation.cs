/*
 * On Awake, shows the crashed vehicle chosen by the 1-based "Truck" preference. runFireAnimation
 * shows the fire, and eight seconds later it stores GameOver=Crash and loads the "Game Over"
 * scene.
 */
using UnityEngine;
using System.Collections;

public class TrainDestroyAnimation : MonoBehaviour
{
		public GameObject[] trains;
		public GameObject fireAnimation;
		void Awake ()
		{
				int selectedTrain = PlayerPrefs.GetInt ("Truck");
				trains [selectedTrain - 1].SetActive (true);
		}
		public void runFireAnimation ()
		{
				fireAnimation.SetActive (true);
				StartCoroutine (gameOver ());	
		}

		IEnumerator gameOver ()
		{
				yield return new WaitForSeconds (8);
				PlayerPrefs.SetString ("GameOver","Crash");
				PlayerPrefs.Save();
				Application.LoadLevel ("Game Over");
		}

		void Start ()
		{
	
		}
}
