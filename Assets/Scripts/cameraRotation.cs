using UnityEngine;

/// <summary>
/// Keeps the camera distance, clamped to [min, max], behind its parent.
/// </summary>
[System.Serializable]
public class cameraRotation : MonoBehaviour {
	public float distance;
	public int min;
	public int max;

	public virtual void LateUpdate (){
		distance = Mathf.Clamp(distance, min, max);
		transform.localPosition = new Vector3(0, 0, -distance);
	}
}
