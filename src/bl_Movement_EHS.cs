/*
 * Moves a CharacterController using the Horizontal and Vertical axes in the object's own facing.
 * Jumps are allowed only while grounded, and gravity is applied every frame.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]

public class bl_Movement_EHS : MonoBehaviour {
    
	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	
	private Vector3 moveDirection = Vector3.zero;
	void Update() {
		CharacterController controller = GetComponent<CharacterController>();
		
		if (controller.isGrounded){
			// Input is re-read only on the ground, so the object keeps its horizontal velocity in
			// the air, and y starts again from 0 on landing.
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			
			if (Input.GetButton ("Jump")){
				moveDirection.y = jumpSpeed;
				
			}
		}
		
		// Downward speed builds up while airborne. With a jumpSpeed of 8 and gravity of 20, the
		// top of a jump comes after 0.4 s.
		moveDirection.y -= gravity * Time.deltaTime;
		
		controller.Move(moveDirection * Time.deltaTime);
	}
}
