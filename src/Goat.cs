/*
 * Drives a CharacterController from an on-screen joystick. The larger stick axis sets the speed,
 * the sign of the stick's y picks forward or backward, and the stick's x turns the body. Jumps
 * come from the touch jump button, which works only while the joystick is enabled, or from the
 * "Jump" input. Both set an upward moveDirection.y that constant gravity pulls down through Move.
 * Animations are chosen from the stick's y. CheckRaycasting plays a ram attack and slows time to
 * 0.6 when a "Hurdle" lies ahead, and Update eases timeScale back to 1.
 */
using UnityEngine;
using System;

[RequireComponent (typeof(CharacterController))]

public class Goat : MonoBehaviour
{
	#region Global Variables
	public GameObject moveJoystickObject;
	private JoyStick moveJoystick;
	public float speed = 5.0F;
	public float jumpSpeed = 1f;
	private bool canJump = true;
	public GameObject GoatObject;
	
	private float finalSpeed;
	private Vector3 moveDirection = Vector3.zero;
	CharacterController character;
	private Vector3 velocity;
	int hitCount;
	ButtonScriptMTouch jumpButton;
	RaycastHit hit;
	#endregion
	
	
    #region Unity Functions
	void Start ()
	{
		moveJoystick = moveJoystickObject.GetComponent<JoyStick>();
		character=this.GetComponent<CharacterController>();
		jumpButton = GameObject.Find("JumpButton").GetComponent<ButtonScriptMTouch>();
		jumpButton.TouchDown_Click_Event +=new Action<GameObject>(JumbButton_OnClick);
	}
	
	
	public void JumbButton_OnClick(GameObject sender)
	{
		if(moveJoystick.joystickEnabled)
		{
			moveDirection.y = jumpSpeed;
			GoatObject.animation.CrossFade("angry1");
		}
	}
	
	void Update ()
	{
		Vector2 absPosition=new Vector2(Mathf.Abs(moveJoystick.GetPosition().x),Mathf.Abs(moveJoystick.GetPosition().y));
		// The larger axis wins: with speed 5 and stick (0.3, -0.8), finalSpeed is 4, and the
		// negative y below moves the goat backward at 4.
		finalSpeed = speed * (absPosition.x>absPosition.y?absPosition.x:absPosition.y);
		// Recovers 0.03 per frame after a slowdown: from 0.6, the fourteenth frame reaches 1.02
		// and is clamped to 1.
		if (Time.timeScale < 1.0f) {
			Time.timeScale+=0.03f;
			if (Time.timeScale > 1.0f) {
				Time.timeScale = 1.0f;
			}
		}
		
	    //character controller
	    Vector3 forward = transform.TransformDirection(Vector3.forward);
		if(moveJoystick.GetPosition().y<0)
			character.SimpleMove(forward*-finalSpeed);
		else
		    character.SimpleMove(forward*finalSpeed);
		// Turns by the stick's x in degrees each frame, unscaled by deltaTime, so turn rate
		// follows frame rate.
		transform.Rotate(0, moveJoystick.GetPosition().x, 0);
		if (Input.GetButtonDown("Jump"))
		{
			moveDirection.y = jumpSpeed;
			GoatObject.animation.CrossFade("angry1");
		}
		// On the ground the fall starts again from rest, so standing does not build up speed.
		if (character.isGrounded && moveDirection.y < 0)
			moveDirection.y = 0;
		// Gravity of 13 units per second squared, applied to the vertical part only.
		moveDirection.y -= 13.0f * Time.deltaTime;
		character.Move(moveDirection*Time.deltaTime);
		//Animation Play
		if (Mathf.Abs(moveJoystick.GetPosition().y) > 0.0f)
		{ //moving
			if (Mathf.Abs(moveJoystick.GetPosition().y) < 0.5f)
			{ //walk
				GoatObject.animation["walk"].speed = moveJoystick.GetPosition().y < 0 ? -1.5f : 1.5f;
				// CheckRaycasting has side effects, and short-circuiting runs it only while not
				// rising.
				if (moveDirection.y <= 0f && !CheckRaycasting()) {
					GoatObject.animation.CrossFade("walk");
				}
			}
		}
		if (Mathf.Abs(moveJoystick.GetPosition().y) >= 0.50f)
		{ //run
			// Signed by the stick's y, so running backward plays the clip in reverse.
			GoatObject.animation["run"].speed = 1.5f * moveJoystick.GetPosition().y;
			if (moveDirection.y <= 0f && !CheckRaycasting()) {
				GoatObject.animation.CrossFade("run");
			}
		} else if (moveJoystick.GetPosition().y == 0f && moveDirection.y <= 0f) {
			GoatObject.animation.CrossFade("idleEat");
		}
	}
	
	public bool CheckRaycasting()
	{
		// Casts 2.5 units straight ahead from 0.45 above the pivot.
		Vector3 startPos = new Vector3(transform.position.x, transform.position.y + 0.45f, transform.position.z);
		if (Physics.Raycast(startPos, transform.TransformDirection(Vector3.forward), out hit, 2.5f))
		{
			Debug.Log("ray hit object:" + hit.transform.name);
			if (hit.transform.tag == "Hurdle") {
				GoatObject.animation.CrossFade("ramAttack");
				Time.timeScale = 0.6f;
				return true;				
			}	
		}
		return false;
	}
	#endregion
}
