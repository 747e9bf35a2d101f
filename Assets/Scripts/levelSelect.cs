using UnityEngine;

/// <summary>
/// The level buttons that the menu's Start button shows, in MainMenuTouch's 1280x800 layout. Level 1
/// is always open; a later level opens once ingameGUI has stored 1 under its name.
/// </summary>
[System.Serializable]
public class levelSelect : MonoBehaviour
{
	public float originalWidth = 1280;
	public float originalHeight = 800;

	public void OnGUI()
	{
		Matrix4x4 svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / originalWidth, Screen.height / originalHeight, 1));
		for (int i = 0; i < 15; i++)
		{
			string level = "Level " + (i + 1);
			if (GUI.Button(new Rect(90 + i % 5 * 230, 150 + i / 5 * 170, 200, 120), level) && (i == 0 || PlayerPrefs.GetInt(level) == 1))
				Application.LoadLevel(level);
		}
		GUI.matrix = svMat;
	}
}
