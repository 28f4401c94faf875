/*
 * Shows the points for the type of object a goat hit, read from the hit object's parent tag, in
 * this object's TextMesh. It subscribes to the static collision event in Start and unsubscribes in
 * OnDestroy, so a destroyed instance is not called.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlashText : MonoBehaviour
{

		static Dictionary<string, int> objectScores;
		private int score;
		// Use this for initialization
		void Start ()
		{
				GoatCollisionScript.GoatCollisionWithObjectType_ += goatCollidedWithObjectType;
		}

		// Update is called once per frame
		void Update ()
		{

		}

		void OnDestroy ()
		{
				GoatCollisionScript.GoatCollisionWithObjectType_ -= goatCollidedWithObjectType;
		}

		public void goatCollidedWithObjectType (GameObject collisionObject)
		{
				string collisionObjecType = collisionObject.transform.parent.tag;
				// A tag outside these cases leaves score at its previous value, which is 0 before
				// the first match.
				switch (collisionObjecType) {
				case "poles": 
						score = 10;
						break;
				case "fence": 
						score = 10;
						break;
				case "animals": 
						score = 20;
						break;
				case "vehical": 
						score = 30;
						break;

				case "ninjas":  
						score = 50;
						break;
				case "barrel": 
						score = 5;
						break;
				
				}
				TextMesh textMesh = transform.gameObject.GetComponent<TextMesh> ();
				textMesh.text = score+"";
				

        
		}
}
