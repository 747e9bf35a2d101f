/*
 * Counts the ParkingTrigger colliders the truck is inside. When four overlap, it runs a timed
 * unload: it brakes the front wheels, switches to the unload camera, hides the mirrors and the
 * trailer, shows the cargo, then sets ingame.parked and copies timeScale into Time.timeScale.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ParkingController : MonoBehaviour {

	int parkingTriggerCount = 0;
	public string nextLevelName;
	public ingameGUI ingame;
	public int timeScale;
	public touchInput touchHandler;
	public GameObject mainCam;
	public GameObject headCam;
	public GameObject unloadCam;
	public GameObject mirrors;
	public GameObject mirrorsT;
	public GameObject cargoTrailer;
	public GameObject cargoPlace;
	bool brake = false;
	public virtual void  Update (){
		// Once the unload starts, brake stays true, so every frame reapplies 1000 brake torque to
		// touchHandler's front wheel colliders.
		if(brake){
		touchHandler.FrontLeftWheel.brakeTorque = 1000;
		touchHandler.FrontRightWheel.brakeTorque = 1000;
	}
	}
	
	public virtual void  OnTriggerEnter ( Collider coll  ){
		if(coll.tag == "ParkingTrigger"){
			parkingTriggerCount++;
			if(parkingTriggerCount == 4){
				StartCoroutine(unloadTrailer());
				// Dropped back to 3 right after the unload starts, so from then on the stored
				// count stays one below the number of triggers actually overlapped.
				parkingTriggerCount--;
				}
		}
	}
	
	public virtual void  OnTriggerExit ( Collider coll  ){
		if(coll.tag == "ParkingTrigger")
			parkingTriggerCount--;
	}
	
	public virtual IEnumerator  unloadTrailer (){
		ingame.switchDisabled = true;
		brake = true;
		mainCam.SetActive(false);
		headCam.SetActive(false);
		unloadCam.SetActive(true);
		mirrors.SetActive(false);
		mirrorsT.SetActive(false);
		yield return new WaitForSeconds(2);
		cargoTrailer.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		cargoPlace.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		ingame.parked = true;
		Time.timeScale = timeScale;
	}
}
