/*
 * Turns a vertical drag handle into the throttle of the selected train. Update raycasts touches on
 * Android and iPhone, and the mouse elsewhere, through the assigned camera. Only hits on a
 * collider tagged "Scroller" reach the down, drag and end handlers. The down handler records the
 * offset between handle and pointer. Each drag then moves the handle with the pointer, clamps its
 * local height, and sets the train's accelerate or decelerate flag from where the handle sat
 * before the move.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ScrollerDragScript : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;

	public GameObject cameraObject;

	private Camera cam;
	private Vector3 originalPos;

	public TrainSelector trains;
	private TrainManager trainManager;

	private Rigidbody planeObjectRigidbody;


	private RaycastHit hit = new RaycastHit();
	private Ray myRay; 
	private Ray ray;
	private Touch touch;
	private int Platform ;
	private bool isScrollerSelected = false;
	private float oldPositionY;
	private float rotation_limit;
	
	

	void Start () {
	
		cam =cameraObject.GetComponent<Camera>();

		originalPos=this.transform.localPosition;
			oldPositionY=this.transform.position.y;
		rotation_limit= 500.0f;
		
	}
	

	void Update () {

		if (trains.selectedTrain!=null) {

			// trainManager is refreshed every frame so the throttle drives whichever train is
			// currently selected.
			trainManager = trains.selectedTrain.GetComponent<TrainManager>();
		}

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			
			for (int cnt = 0; cnt < Input.touchCount; ++cnt) {
				
				touch = Input.GetTouch (cnt);
				ray = cam.ScreenPointToRay(touch.position);						
				isScrollerSelected = false;

				if (Physics.Raycast(ray, out hit) && hit.collider!=null && hit.collider.tag=="Scroller"){

					if (touch.phase == TouchPhase.Began) {
						OnMouseDownEvent(touch.position);
					}
					
					if (touch.phase == TouchPhase.Moved ) {
						OnMouseDragEvent(touch.position);
					}
					
					if (touch.phase == TouchPhase.Ended) {
						OnMouseEndedEvent(touch.position);
					}
					
					if(touch.phase == TouchPhase.Canceled){
						OnMouseEndedEvent(touch.position);
					}
					// Stationary touches go to the same empty end handler as Ended and Canceled,
					// so a held finger causes no drag step.
					if(touch.phase == TouchPhase.Stationary){
						OnMouseEndedEvent(touch.position);
					}


				}
				
			}
			
		}else{

			ray = cam.ScreenPointToRay (Input.mousePosition);

			if (Physics.Raycast (ray, out hit) && hit.collider!=null && hit.collider.tag=="Scroller") {

				if(Input.GetMouseButtonDown(0)){									

					OnMouseDownEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));

				}


				// GetMouseButton is also true on the press frame, so a click runs both the down
				// and the drag handler in the same frame.
				if(Input.GetMouseButton(0)){					
					 
					OnMouseDragEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));

				}

				if(Input.GetMouseButtonUp(0)){				
					
					OnMouseEndedEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
					
				}

			 }
		}



	}



	void OnMouseDownEvent(Vector2 touch)
	{
		// Screen X is fixed at Utils.getX(74.0f) and depth at 10, so only the pointer's Y moves
		// the handle.
		offset = gameObject.transform.position - cam.ScreenToWorldPoint(new Vector3(Utils.getX(74.0f),touch.y, 10.0f));
		
		

	}
	
	/// <summary>
	/// Puts the handle back at local height 1 with X and Z at zero, leaving the train's flags
	/// unchanged.
	/// </summary>
	public void Reset (){
		
		this.transform.localPosition = new Vector3(0.0f, 1f , 0);
	}

	void OnMouseDragEvent(Vector2 touch)
	{


		float clampUpperLimit=1.6f;
		float clampLowerLimit=0.3f;
	
		Vector3 curScreenPoint = new Vector3(Utils.getX(74.0f),touch.y, 10.0f);		

		Vector3 curPosition = cam.ScreenToWorldPoint(curScreenPoint) + offset;

		oldPositionY=curPosition.y;

		
		//train code
		if (originalPos.y < this.transform.localPosition.y) {

			trainManager.accelrateTrain=true;
			trainManager.deAccelrateTrain=false;

			Debug.Log("Accelrating Train");			
		}else if (originalPos.y > this.transform.localPosition.y) {


			trainManager.accelrateTrain=false;
			trainManager.deAccelrateTrain=true;
			Debug.Log("Deaccelrating Train");
		}else{

			Debug.Log("do nothing");
			trainManager.accelrateTrain=false;
			trainManager.deAccelrateTrain=false;

		}

		this.transform.position = curPosition;

		// Local Y is held between 0.3 and 1.6 and local X and Z are zeroed, so the handle stays on
		// its track whatever world position the pointer gave.
		float clampedY = Mathf.Clamp(this.transform.localPosition.y,clampLowerLimit,clampUpperLimit);

		this.transform.localPosition = new Vector3(0.0f, clampedY , 0) ;


	}
	
	
	void OnMouseEndedEvent(Vector3 touch) {
		
	}




}
