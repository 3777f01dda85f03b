using UnityEngine;

/// MouseLook rotates the transform based on the mouse delta.
/// Minimum and Maximum values can be used to constrain the possible rotation
public class bl_MouseLook_EHS : MonoBehaviour {

	public enum RotationAxes : int {
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -60F;
	public float maximumY = 60F;
	
	float rotationY = 0F;
	
	/// <summary>
	/// In X-and-Y mode, yaw is read back from the transform, but pitch is kept in rotationY. Euler
	/// readback wraps pitch, so -10 would read as 350 and break the clamp.
	/// </summary>
	void Update ()
	{
		if (axes == RotationAxes.MouseXAndY)
		{
			float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
			
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			Vector3 targetAngle = new Vector3(-rotationY, rotationX, 0);
			// The Slerp factor deltaTime*32 reaches 1 at about 31 fps, so below that the view
			// snaps straight to the target. At 60 fps it covers about 53% of the gap each frame.
			transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(targetAngle), Time.deltaTime * 32);

		}
		else if (axes == RotationAxes.MouseX)
		{
			transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
		}
		else
		{
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
		}
	}
	
	void Start ()
	{
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}
}
