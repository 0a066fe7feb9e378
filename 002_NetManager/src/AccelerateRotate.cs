/*
 * Tilts the target with device acceleration: each frame, the Y tilt sets the X angle and the X
 * tilt sets the Y angle, both scaled by rotateLimit, optionally smoothed, and applied as local
 * rotation.
 */
using UnityEngine;

public class AccelerateRotate : MonoBehaviour {
	
	public GameObject target;


	public Vector3 rotateLimit = Vector3.zero;
	SmoothCaculate xSmoothCaculate = new SmoothCaculate (0.6f);
	SmoothCaculate ySmoothCaculate = new SmoothCaculate (0.6f);
	bool smoothEnable = true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// With rotateLimit.x at 20 and acceleration.y at -0.5, newX is -10 degrees before
		// smoothing.
		float newX = rotateLimit.x * Input.acceleration.y;
		float newY = rotateLimit.y * Input.acceleration.x;
		if (smoothEnable) {
			xSmoothCaculate.SetNewData(newX);
			ySmoothCaculate.SetNewData(newY);
			
			newX = xSmoothCaculate.GetSecondExponentialValue();
			newY = ySmoothCaculate.GetSecondExponentialValue();
		}
		
		float newZ = 0;
		target.transform.localRotation = Quaternion.Euler (new Vector3(newX, newY, newZ));

	}

	public void ChangeSmoothEnable()
	{
		smoothEnable = !smoothEnable;
	}
}
