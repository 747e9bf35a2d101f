/*
 * Marks the city and traffic objects to survive scene loads in Awake, then loads scene 1 from
 * Start.
 */
using UnityEngine;

[System.Serializable]
public class startUpScript : MonoBehaviour
{
	public GameObject city;
	public GameObject traffic;

	public void Awake ()
	{
		DontDestroyOnLoad(city);
		DontDestroyOnLoad(traffic);
	}

	public void Start ()
	{
		Application.LoadLevel(1);
	}
}
