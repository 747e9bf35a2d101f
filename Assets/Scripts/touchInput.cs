using UnityEngine;

/// <summary>
/// The truck's pedals at the bottom right of ingameGUI's 1280x720 layout: Gas drives forward and
/// Reverse backward while held.
/// </summary>
[System.Serializable]
public class touchInput : DriveScript {
	public float originalWidth = 1280;
	public float originalHeight = 720;

	public virtual void OnGUI (){
		var svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width/originalWidth, Screen.height/originalHeight, 1));
		gasInput = 0;
		if(GUI.RepeatButton(new Rect(1160,600,120,120), "Gas"))
			gasInput = 1;
		if(GUI.RepeatButton(new Rect(1030,600,120,120), "Reverse"))
			gasInput = -1;
		GUI.matrix = svMat;
	}
}
