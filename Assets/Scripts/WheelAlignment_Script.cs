/*
 * Each physics step, copies the collider's rotation and steer angle onto this visual wheel and
 * adds spin from rpm, since rpm × 6 gives degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class WheelAlignment_Script : MonoBehaviour {
	
	//Public Variables
	public WheelCollider CorrespondingCollider;
	
	//Private Variables
	float RotationValue = 0.0f;
	int wheelRotation = 0;
	
	public virtual void  FixedUpdate (){
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler( RotationValue, CorrespondingCollider.steerAngle, wheelRotation );
		
		RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
	}
}
