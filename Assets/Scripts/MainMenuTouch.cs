/*
 * Shows the main menu's immediate-mode GUI buttons only after the privacy policy is accepted,
 * either on an earlier run (read from PlayerPrefs in Start) or through acceptPolicy. Acceptance
 * hides the policy text, starts ads and the Play Games platform, and enables the buttons. The
 * start button swaps this menu for the level buttons. The sign-in callbacks store the outcome in
 * GameVars and in the "socialSignIn" preference.
 */
using UnityEngine;
using ChartboostSDK;

[System.Serializable]
public class MainMenuTouch : MonoBehaviour
{
	public Texture2D startGameBtn;
	public Texture2D rateGameBtn;
	public Texture2D signInBtn;

	public Transform levelButtons;
	public Camera mainCam;

	public Texture2D leaderBoardBtn;

	public Texture2D sfbIcon;
	public GUIStyle gui;

	public GameObject textHolder;

	/// <summary>
	/// Gates every button in OnGUI and becomes true only after acceptance.
	/// </summary>
	bool showInterface = false;
	
	/// <summary>
	/// Button rectangles are laid out in this reference space, and OnGUI scales them to the screen;
	/// on a 1920x1200 screen the scale is 1.5, so x 660 draws at 990.
	/// </summary>
	public float originalWidth = 1280;  // define here the original resolution
	public float originalHeight = 800;
	private Vector3 scale;
	
	public void Start()
	{
		if (PlayerPrefs.GetInt("acceptPolicy") == 1)
		{
			textHolder.SetActive(false);
			showInterface = true;

			UnityEngine.Advertisements.Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
			Chartboost.showInterstitial(CBLocation.MainMenu);

			GooglePlayGames.PlayGamesPlatform.Activate(); 

		}
	}

	public void acceptPolicy()
	{
		PlayerPrefs.SetInt("acceptPolicy",1);
		textHolder.SetActive(false);
		showInterface = true;

		UnityEngine.Advertisements.Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		Chartboost.showInterstitial(CBLocation.MainMenu);

		GooglePlayGames.PlayGamesPlatform.Activate(); 

		// A stored 0, which is also the default when the key was never set, makes the first
		// acceptance try to sign in automatically.
		if (PlayerPrefs.GetInt("socialSignIn") == 0)
			Social.localUser.Authenticate(OnAutoFirstTime);
	}
	
	public void leanMorePolicy()
	{
		Application.OpenURL("http://www.studio.example/privacy-policy.html");
	}

	public void OnGUI()
	{
		// calculate the screen change to the reference resolution
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		
		// Restoring the saved matrix at the end keeps the scaling from affecting other GUI drawn
		// afterwards.
		Matrix4x4 svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

		if (showInterface)
		{
			// The start button's right edge sits 20 units left of the reference centre at 640, and
			// the rate button starts 20 units right of it.
			if(GUI.Button(new Rect(640-startGameBtn.width-20, 635, startGameBtn.width, startGameBtn.height), startGameBtn, gui))
			{
				gameObject.SetActive(false);
				levelButtons.gameObject.SetActive(true);
			}

			if(GUI.Button(new Rect(660, 635, rateGameBtn.width, rateGameBtn.height), rateGameBtn, gui))
				Application.OpenURL("market://details?id=" + truck3dcityConstants.package_name);
			
			if(GUI.Button(new Rect(10, 10, leaderBoardBtn.width, leaderBoardBtn.height), leaderBoardBtn, gui))
				if(!GameVars.isLoggedIn)
					Social.localUser.Authenticate(OnAuthCB);
				else
					Social.ShowLeaderboardUI();
			
			if(GUI.Button(new Rect(1206, 10, sfbIcon.width, sfbIcon.height), sfbIcon, gui))
				Application.OpenURL("https://www.facebook.com/ExampleStudio");
		}

		// now revert matrix to original state
		GUI.matrix = svMat;
	}

	public void OnAuthCB(bool result)
	{
		if (result)
		{
			GameVars.isLoggedIn = true;
			PlayerPrefs.SetInt("socialSignIn",0);
		}
		else
		{
			GameVars.isLoggedIn = false;
			PlayerPrefs.SetInt("socialSignIn",1);
		}
	}	

	/// <summary>
	/// Unlike OnAuthCB, a failure here leaves GameVars.isLoggedIn unchanged.
	/// </summary>
	public void OnAutoFirstTime(bool result)
	{
		if (result)
		{
			GameVars.isLoggedIn = true;
			PlayerPrefs.SetInt("socialSignIn",0);
		}
		else
			PlayerPrefs.SetInt("socialSignIn",1);
	}
}
