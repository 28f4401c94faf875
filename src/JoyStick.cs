using UnityEngine;

/// <summary>
/// An on-screen stick under the camera tagged "HUDCamera". While the mouse button is held after a
/// press on its collider, the position is the pointer's offset from its centre in radius pixels,
/// no longer than 1.
/// </summary>
public class JoyStick : MonoBehaviour {
	public bool joystickEnabled = true;
	public float radius = 50.0f;
	private Camera cam;
	private bool isHeld;

	void Start () {
		cam = GameObject.FindGameObjectWithTag ("HUDCamera").GetComponent<Camera> ();
	}

	void Update () {
		RaycastHit hit;
		if (Input.GetMouseButtonDown (0))
			isHeld = Physics.Raycast (cam.ScreenPointToRay (Input.mousePosition), out hit) && hit.transform == transform;
		if (!Input.GetMouseButton (0))
			isHeld = false;
	}

	public Vector2 GetPosition () {
		if (!isHeld)
			return Vector2.zero;
		Vector3 centre = cam.WorldToScreenPoint (transform.position);
		Vector2 offset = new Vector2 (Input.mousePosition.x - centre.x, Input.mousePosition.y - centre.y) / radius;
		return offset.magnitude > 1.0f ? offset.normalized : offset;
	}
}
