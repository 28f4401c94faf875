using UnityEngine;

public class BtnScript : MonoBehaviour {

	public Sprite normalBtnSprite;
	public Sprite pressBtnSprite;

	RaycastHit hit;
	Ray myRay;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		myRay = Camera.main.ScreenPointToRay(Input.mousePosition);

		// The pressed sprite shows only when the click starts on this object.
		if(Physics.Raycast(myRay,out hit)) {

			if(Input.GetMouseButtonDown(0) && hit.collider.gameObject == this.transform.gameObject)
			{
				//change button texture
				this.transform.GetComponent<SpriteRenderer>().sprite=pressBtnSprite;
			}			
		}

		// Any mouse release, even away from this button, restores the normal sprite.
		if(Input.GetMouseButtonUp(0))
		{
			//change button texture
			this.transform.GetComponent<SpriteRenderer>().sprite=normalBtnSprite;
		}
	}
}
