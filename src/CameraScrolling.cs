using UnityEngine;

/// <summary>
/// Follows the target along the z axis, and device tilt moves the camera nearer or farther.
/// </summary>
public class CameraScrolling : MonoBehaviour {
	//the following variable is the target of the camera
	public Transform target;
	//the following variable is the default distance between the camera and the target
	public float defaultDistance;
	//the following variable is the position offset of the camera
	public Vector3 offset;

	
	//the following variable is the current distance between the camera and the target
	private float currentDistance;
	private float sens;
	//the following constant specifies the speed of the camera scrolling response
	public float springiness = 3f;
	//the following constant adjusts for the camera's input responsiveness
	private float inputSensivity = 4f;

	//Camera scrolling position code
	void Start () {
		// load sens setup from PlayerPrefs
		sens = PlayerPrefs.GetFloat("sensivity");
		// if no value set the sens to 0.5
		if (sens == 0)
			sens = 0.5f;
		// subtract 0.5 to allow update var without setting default var (0.5 will replace the default)
		sens = sens - 0.5f;

	}
	
	/// <summary>
	/// Runs in LateUpdate so the target has already moved this frame. The lerp factor deltaTime *
	/// springiness, about 3/60 = 0.05 at 60 fps, closes 5% of the remaining gap each frame.
	/// </summary>
	void LateUpdate () {
		// A tilt x of 0.5 with inputSensivity 4 and the default sens gives defaultDistance + 2; the
		// clamp caps the shift at plus or minus 4, or more with a higher saved sensitivity.
		currentDistance = defaultDistance
			// take device accelerometer's x component, convert it to -1, 1 range and multiply it by input sensivity
			+ (Mathf.Clamp(iPhoneInput.acceleration.x, -1, 1) * (inputSensivity + sens));
		//get the goal position of the camera
		Vector3 goalPosition = GetGoalPosition();
		//lerp to the goal position 
		transform.position = Vector3.Lerp(transform.position, goalPosition, Time.deltaTime * springiness);
		//look the camera to the target
		transform.LookAt(target);
	}
	
	//the following function returns the goal position of the camera
	private Vector3 GetGoalPosition () {
		//if the target doesn't exist, return the camera's position
		if(!target) return transform.position;
		//return vector3 position of the target + default distance + camera's offset
		return target.position + new Vector3(0,0, currentDistance) + offset;
	}

}
