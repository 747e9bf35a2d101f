using UnityEngine;

/// <summary>
/// Steering buttons at the bottom left of ingameGUI's 1280x720 layout: normalizedTurn is -1 while
/// Left is held, 1 while Right is held, else 0.
/// </summary>
[System.Serializable]
public class TouchSteering : MonoBehaviour {
	public float normalizedTurn;
	public float originalWidth = 1280;
	public float originalHeight = 720;

	public virtual void OnGUI (){
		var svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width/originalWidth, Screen.height/originalHeight, 1));
		normalizedTurn = 0;
		if(GUI.RepeatButton(new Rect(0,600,120,120), "Left"))
			normalizedTurn = -1;
		if(GUI.RepeatButton(new Rect(130,600,120,120), "Right"))
			normalizedTurn = 1;
		GUI.matrix = svMat;
	}
}
