using UnityEngine;

[System.Serializable]
public class DriveScript : MonoBehaviour {
	
	//Public Variables
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider BackLeftWheel;
	public WheelCollider BackRightWheel;
	
	
	public float[] GearRatio;
	public int CurrentGear;
	
	public int gasInput;
	public bool brakeInput;
	
	public TouchSteering steeringInput;
	public ingameGUI ingame;
	
	public ParticleSystem exhaustParticle;
	
	//Engine Variables
	public float EngineTorque = 600.0f;
	public float MaxEngineRPM = 3000.0f;
	public float MinEngineRPM = 1000.0f;
	public float EngineRPM = 0.0f;
	
	
	// Use this for initialization
    public virtual void Awake (){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
    public virtual void Start ()
    {
       // The centre of mass sits two units below the body origin, which makes rolling over less
       // likely.
       rigidbody.centerOfMass = new Vector3(0,-2,0);
	}
	
	// Update is called once per frame
	public	virtual void  Update (){
		
		// Drag grows with speed: at 20 m/s it is 0.5.
		rigidbody.drag = rigidbody.velocity.magnitude / 40;
		// CurrentGear must index GearRatio, so the array cannot be empty.
		EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
		ShiftGears();
		
		// The gas input is negated. With gasInput 1, ratio 4 and torque 600, each front wheel gets
		// -150.
		FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * -gasInput;
		FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * -gasInput;
	
		FrontLeftWheel.steerAngle = 45 * steeringInput.normalizedTurn;
		FrontRightWheel.steerAngle = 45 * steeringInput.normalizedTurn;

		// Emission is 12 at 0 rpm, 0 at MaxEngineRPM, and negative above it.
		exhaustParticle.emissionRate = ((EngineRPM/MaxEngineRPM) * -6 + 6) * 2;
	}

	public virtual void OnCollisionEnter (){
		ingame.hittedSomething = true;
	}
	
	/// <summary>
	/// Shifting up picks the lowest gear that brings the left front wheel's rpm under the maximum.
	/// Shifting down picks the highest gear that keeps it above the minimum. If no gear fits, the
	/// gear is unchanged.
	/// </summary>
	public virtual void ShiftGears() {
		// this funciton shifts the gears of the vehcile, it loops through all the gears, checking which will make
		// the engine RPM fall within the desired range. The gear is then set to this "appropriate" value.
		if ( EngineRPM > MaxEngineRPM ) {
			int AppropriateGear = CurrentGear;
			
			for ( int i = 0; i < GearRatio.Length; i ++ ) {
				if ( FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM ) {
					AppropriateGear = i;
					break;
				}
			
			}
			CurrentGear = AppropriateGear;
		}
		
		if ( EngineRPM < MinEngineRPM ) {
			int AppropriateGear = CurrentGear;
			
			for ( int j = GearRatio.Length-1; j >= 0; j -- ) {	
				if ( FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM ) {
					AppropriateGear = j;
					break;
				}
			
			}
				
			CurrentGear = AppropriateGear;
		}
	}
}
