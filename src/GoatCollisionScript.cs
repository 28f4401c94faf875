/*
 * Scores the goat's collisions with colliders tagged "Hurdle". For each such hit, the parent's tag
 * picks a score, a floating copy of scoreObject shows it, and the static
 * GoatCollisionWithObjectType_ event passes the hit object to subscribers. Every hurdle collision
 * also resets Time.timeScale to 1, ending Goat's slowdown.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class GoatCollisionScript : MonoBehaviour {

	public static event Action<GameObject> GoatCollisionWithObjectType_;

    /// <summary>
    /// Holds the value of the latest hit only, not a running total.
    /// </summary>
    private int score;
    private GameObject lastHitObject;
	private Goat goatScript;
	public GameObject scoreObject;

    private static Dictionary<string, int> noOfHits;

	// Use this for initialization
	void Start () {
		goatScript = transform.GetComponentInParent<Goat>();

	}

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Hurdle") {
            Debug.Log("ParentOfCollionedOnbject :"+ collision.transform.parent.name);            
            // Only an immediate repeat is skipped: hits on A, then B, then A score A twice.
            if (collision.collider.gameObject != lastHitObject)
            {
                
                lastHitObject = collision.collider.gameObject;

                goatCollidedWithObjectType(collision.gameObject.transform.parent.tag);
				DisplayTextOnCollision();
				GoatCollisionWithObjectType_(collision.gameObject);
			}
			Time.timeScale = 1.0f;
		}
	}
    
    private void DisplayTextOnCollision() { //to display the text that is added for score
        GameObject scoreGameObject = (GameObject)Instantiate(scoreObject,scoreObject.transform.position,scoreObject.transform.rotation);
        TextMesh text = scoreGameObject.GetComponent<TextMesh>();
        text.text = score.ToString();
        iTween.ScaleTo(scoreGameObject, iTween.Hash("x", 0.4f, "y", 0.4f, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
        // Drifts up 1 unit and right by a random 0.1 to 0.9.
        iTween.MoveTo(scoreGameObject, iTween.Hash("x", scoreGameObject.transform.position.x+UnityEngine.Random.Range(1f,9f)/10f, "y", scoreGameObject.transform.position.y + 1.0f, "time", 1f,"easetype",iTween.EaseType.easeOutBack));
        iTween.FadeTo(scoreGameObject, iTween.Hash("alpha", 0, "time", 1f));
        Destroy(scoreGameObject, 2.0f);
    }

	/// <summary>
	/// An unknown tag leaves score unchanged, so the previous value is shown again, or 0 before any
	/// match.
	/// </summary>
	public void goatCollidedWithObjectType(string tag) {

		switch (tag)
		{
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
			default:
				break;
		}
	}
}
