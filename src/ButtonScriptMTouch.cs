/*
 * Sprite button that reacts to touch on iPhone and Android and to the left mouse button elsewhere.
 * A press on its own collider records it as selected, swaps to texture2 and shrinks it with an
 * elastic tween. Release restores the scale and texture1, then raises TouchDown_Click_Event only
 * if the release ray still hits the button. Start can first rescale and reposition the object for
 * the current screen, and it captures the base scale px/py after that step. SetActive(false) stops
 * all input handling, while SetDisable(true) only drops the visual feedback.
 */
using UnityEngine;

public class ButtonScriptMTouch : MonoBehaviour
{
		public Sprite texture1;
		public Sprite texture2;
		private bool isTouchDown = false;
		public bool hasTexture = false;
		private bool disabled = false;
		private SpriteRenderer render;
		public Camera cam;
		private Transform selected;
		private float px;
		private float py;
		private bool isActive = true;
		public int Tagging = 0;
		public float offsetX = 0.5f;
		public float offsetY = 0.5f;
		public bool maintainAspectRation;
		public bool MultiresPosition = true;
		public bool MultiresScale = true;
		public int DefaultScreenHeight = 480;
		public int DefaultScreenWidth = 800;
		public event System.Action<GameObject> TouchDown_Click_Event;

		// Use this for initialization
		void Start ()
		{
				// With no camera assigned in the inspector, the camera on the object tagged
				// HUDCamera is used for every raycast.
				if (cam == null)
						cam = GameObject.FindGameObjectWithTag ("HUDCamera").GetComponent<Camera> ();
				if (MultiresScale && MultiresPosition) {
						makeMultiresolution (true, true);
				} else if (MultiresPosition) { 
						makeMultiresolution (false, true);
				} else if (MultiresScale) { 
						makeMultiresolution (true, false);
				}
				// Captured after makeMultiresolution, so the press and release tweens work from
				// the adjusted size rather than the authored one.
				px = this.transform.localScale.x;
				py = this.transform.localScale.y;
				render = gameObject.GetComponent<SpriteRenderer> ();
		}

		/// <summary>
		/// Only gates the input handling in Update; the object itself stays visible and active.
		/// </summary>
		public void SetActive (bool s)
		{
				isActive = s;
		}

		public bool GetActive ()
		{
				return isActive;
		}

		/// <summary>
		/// A disabled button still tracks selection and fires the click event, but it skips the
		/// sprite swaps and scale tweens.
		/// </summary>
		public void SetDisable (bool s)
		{
				disabled = s;
		}

		public bool isDisabled ()
		{
				return disabled;
		}

		public void Normal ()
		{
				if (hasTexture) {
						render.sprite = texture1;
				}
		}

		public void Selected ()
		{
				if (hasTexture) {
						render.sprite = texture2;
				}
		}
		// Update is called once per frame
		void Update ()
		{

				if (isActive) {
						Ray ray = cam.ScreenPointToRay (Input.mousePosition);
						RaycastHit hit;

		
						// Every active touch is processed, and selected and isTouchDown are shared
						// across them, so any finger can press or release the button.
						if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
								for (int a = 0; a < Input.touchCount; a++) {
										Touch touch = Input.GetTouch (a);
										ray = cam.ScreenPointToRay (touch.position);
										if (touch.phase == TouchPhase.Began) {
												if (Physics.Raycast (ray, out hit, 100)) {
														// Only a hit on this exact transform counts; a
														// collider on another object does not select the
														// button.
														if (hit.collider.transform == transform) {
																selected = transform;
																isTouchDown = true;
																if (!disabled) {
																		if (hasTexture) {
																				render.sprite = texture2;
																		}
																		// The pressed look shrinks the scale by
																		// offsetX/offsetY from the captured base. For
																		// example, a base of 1.0 with an offset of 0.5
																		// tweens to 0.5 over 0.4 seconds.
																		iTween.ScaleTo (gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
																}
														}
												}

										} else if (touch.phase == TouchPhase.Moved) {

												if (selected && !disabled) {
														if (Physics.Raycast (ray, out hit, 100)) {
																// While dragging, the feedback is reapplied only
																// while the finger stays over the button.
																if (selected == hit.collider.transform) {
																		if (isTouchDown) {
																				if (hasTexture) {
																						render.sprite = texture2;
																				}
																				iTween.ScaleTo (gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
																		} else {
																				iTween.ScaleTo (gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
																		}
																}
														}
												}
										} else if (touch.phase == TouchPhase.Ended) {
												// If the button was pressed, release always restores
												// the normal look. The click fires only if the
												// release point is still over the button, so
												// dragging off cancels it.
												if (selected) {
														if (isTouchDown) {
																isTouchDown = false;
																if (!disabled) {
																		iTween.ScaleTo (gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
																		if (hasTexture) {
																				render.sprite = texture1;
																		}
																}
														}
				
														if (Physics.Raycast (ray, out hit, 100)) {
																if (TouchDown_Click_Event != null && selected == hit.collider.transform) {
																		TouchDown_Click_Event (gameObject);
																}
														}

														// Cleared so that later moves and releases are
														// ignored until a new press lands on the button.
														selected = null;
												}
										}
								}
						} else {

								if (Input.GetMouseButtonDown (0) && Physics.Raycast (ray, out hit, 100)) {
										if (hit.collider.transform == transform) {
												selected = transform;
												isTouchDown = true;
												if (!disabled) {
														if (hasTexture) {
																render.sprite = texture2;
														}
														iTween.ScaleTo (gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
												}
										}
								}
								// GetMouseButton is also true on the frame the button goes down,
								// so a press reapplies the pressed tween at once. On the release
								// frame it is false, which lets the else branch run.
								if (Input.GetMouseButton (0) && selected && !disabled) {
										if (Physics.Raycast (ray, out hit, 100)) {
												if (selected == hit.collider.transform) {
														if (isTouchDown) {
																if (hasTexture) {
																		render.sprite = texture2;
																}
																iTween.ScaleTo (gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
														} else {
																iTween.ScaleTo (gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
														}
												}
										}
								} else if (Input.GetMouseButtonUp (0)) {
										if (selected) {
												if (isTouchDown) {
														isTouchDown = false;
														if (!disabled) {
																iTween.ScaleTo (gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
																if (hasTexture) {
																		render.sprite = texture1;
																}
														}
												}
												if (Physics.Raycast (ray, out hit, 100)) {
														if (TouchDown_Click_Event != null && selected == hit.collider.transform) {
																TouchDown_Click_Event (gameObject);
														}
												}
												selected = null;
										}
								}

						}
				}
		}

		/// <summary>
		/// Builds a screen rect centred on the sprite. The y value is flipped through Screen.height
		/// because WorldToScreenPoint measures from the bottom of the screen. Half of the
		/// Utils-converted sprite.rect size is subtracted, and the size comes from textureRect.
		/// </summary>
		private Rect createRect ()
		{
				return new Rect (cam.WorldToScreenPoint (transform.position).x - Utils.getX (render.sprite.rect.width) / 2, Screen.height - cam.WorldToScreenPoint (transform.position).y - Utils.getY (render.sprite.rect.height) / 2, Utils.getX (render.sprite.textureRect.width), Utils.getY (render.sprite.textureRect.height));
		}

		/// <summary>
		/// The parameters shadow the fields of the same names, so the caller picks which
		/// adjustments apply. The X factor is
		/// (DefaultScreenHeight/DefaultScreenWidth)·(screenWidth/screenHeight). With the 800x480
		/// defaults on a 1280x720 screen, that is 0.6·1.778 ≈ 1.067, so a scale of 1 becomes 1.067.
		/// </summary>
		public void makeMultiresolution (bool MultiresScale, bool MultiresPosition)
		{
				float screenWidth = Screen.width;
				float screenHeight = Screen.height;

				float scaleX = transform.localScale.x;
				float scaleY = transform.localScale.y;

				float scaleXX = (((scaleX * DefaultScreenHeight) / DefaultScreenWidth) * screenWidth) / screenHeight;
				float scaleYY = (((scaleY * DefaultScreenWidth) / DefaultScreenHeight) * screenWidth) / screenHeight;
				float scaleYYY = (((scaleY * DefaultScreenHeight) / DefaultScreenWidth) * screenWidth) / screenHeight;

				float scaleXPure = (((scaleY * DefaultScreenWidth) / DefaultScreenHeight) * screenHeight) / screenWidth;
				float scaleYPure = (((scaleY * DefaultScreenHeight) / DefaultScreenWidth) * screenHeight) / screenWidth;
				if (MultiresScale) {
						// Without aspect preservation only X changes. With it, Y gets the same
						// factor, so the proportions hold.
						if (!maintainAspectRation) {
								transform.localScale = new Vector3 (scaleXX, transform.localScale.y, transform.localScale.z);
						} else {
								transform.localScale = new Vector3 (scaleXX, scaleYYY, transform.localScale.z);
						}
				
				}

				if (MultiresPosition) {
						// Only the local X position moves, by the same factor, so buttons spread
						// across a wider or narrower screen while Y stays put.
						float posX = ((transform.localPosition.x * DefaultScreenHeight) / DefaultScreenWidth) * screenWidth / screenHeight;
						transform.localPosition = new Vector3 (posX, transform.localPosition.y, transform.localPosition.z);
				}
		
		
		}
}
