/*
 * When a Trailer-tagged collider first enters, hitches it once: removes the placeholder, map item
 * and support, links the trailer rigidbody through a CharacterJoint, plays the clip, and moves
 * midPoint back 5.5. It then widens the camera distance limits and removes the audio source a
 * second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class attachTrailer : MonoBehaviour {
	private CharacterJoint trailerJoint;
	public Transform trailerModel;
	public bool isAttached = false;
	public GameObject truckPlace;
	public GameObject support;
	public GameObject attachPointTrailer;
	public GameObject midPoint;
	public GameObject mainCam;
	
	public virtual IEnumerator OnTriggerEnter (Collider other){
		var min = 11.5f;
		var max = 13.5f;
		
		if (other.tag == "Trailer" && !isAttached){
			// Set before the work, so any later Trailer contact, which runs this coroutine again,
			// skips the whole block.
			isAttached = true;
			Destroy(truckPlace);
			Destroy(attachPointTrailer.GetComponent<NJGMapItem>());
			support.SetActive(false);

			trailerJoint = gameObject.AddComponent<CharacterJoint>();
			trailerJoint.connectedBody = trailerModel.GetComponent<Rigidbody>();
			trailerJoint.connectedAnchor = attachPointTrailer.transform.position;
			GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip, 1f);

			Vector3 midPos = midPoint.transform.localPosition;
			midPos.z = midPos.z - 5.5f;
			midPoint.transform.localPosition = midPos;
			mainCam.GetComponent<cameraRotation>().distance = 11.5f;
			// The casts truncate, so min becomes 11 and max becomes 13.
			mainCam.GetComponent<cameraRotation>().min = (int)min;
			mainCam.GetComponent<cameraRotation>().max = (int)max;
			yield return new WaitForSeconds(1);
			Destroy(GetComponent<AudioSource>());
		}
	}
}
