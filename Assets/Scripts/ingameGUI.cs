/*
 * Draws the level HUD and result panels on a 1280x720 layout scaled to the screen, driven by flags
 * other scripts set. hittedSomething or outOfTime opens the fail panel, parked opens the success
 * panel, and switchDisabled locks the camera toggle. Start fetches the level's leaderboard id and
 * sets text styles. Each OnGUI pass shows hints, the camera and pause buttons and any open panel,
 * saving best times and reporting scores.
 */
using UnityEngine;
using Prime31;
using System;
using System.IO;
using System.Xml;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

[System.Serializable]
public class ingameGUI : MonoBehaviour
{ 
	public Texture2D popupBox;
	public Texture2D overviewBtn;
	public Texture2D refreshBtn;
	public Texture2D nextLvlBtn;
	public Texture2D skipLvlBtn;
	/// <summary>
	/// Set by DriveScript on any collision.
	/// </summary>
	public bool hittedSomething = false;
	public bool outOfTime = false;
	public bool parked = false;
	public bool pauze = false;
	public bool FourwdOn = false;
	public ParkingController parkingLot;
	public attachTrailer trailer;
	public bool switchDisabled;
	public GUIStyle style;
	public GUIStyle timerStyle;
	public GUIStyle countStyle;
	public float originalWidth = 1280;
	public float originalHeight = 720;
	Vector3 scale;
	/// <summary>
	/// Shared by the fail and success panels, so their ad logic runs once per scene, whichever
	/// panel opens first.
	/// </summary>
	public bool oneTimeDisplay;
	public string leaderBoardID;
	public int allTimes;
	public Camera mainCamera;
	public Camera headCamera;
	public Transform mirrors;
	public Transform mirrorsT;
	public bool isReady;
	public bool displayInterstital = false;

	// Use this for initialization
	public virtual void  Start (){
			// Scans the levelData resource for a level element whose id attribute equals the
			// loaded scene name; its text becomes leaderBoardID, and a later match overwrites an
			// earlier one.
			if(GameVars.isLoggedIn) {
				TextAsset targetFile=Resources.Load("levelData") as TextAsset;
				if (targetFile != null) {
					XmlTextReader levels=new XmlTextReader(new StringReader(targetFile.text));
					levels.XmlResolver = null;
					while(levels.Read())
					if (levels.NodeType==XmlNodeType.Element)
						if(levels.Name == "level")
							if(levels.GetAttribute("id") == Application.loadedLevelName)
								leaderBoardID = levels.ReadElementString();
				}
			}

        // Time.timeScale survives scene loads, so it is reset here in case the previous scene left
        // it at 0.
        Time.timeScale = 1;
        // Unmutes the midPoint audio, which the fail, pause and success panels mute.
        GameObject.Find("midPoint").GetComponent<AudioSource>().mute = false;
        style.normal.textColor = Color.yellow;
        style.fontSize = 41;
        style.fontStyle = FontStyle.Bold;
		
        timerStyle.normal.textColor = Color.white;
        timerStyle.fontSize = 20;
		timerStyle.fontStyle = FontStyle.BoldAndItalic;

		if(!AdMobAndroid.isInterstitialReady())
			AdMobAndroid.requestInterstitial("YOUR_ADMOB_INTERSTITIAL_ID");
    }
	
	public virtual void  OnGUI (){
		// Example: on 1920x1080 the scale is (1.5, 1.5, 1), so each hard-coded rect below is drawn
		// 1.5 times larger; the matrix saved here is restored at the end.
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // this is the proper vert scale
		scale.z = 1;
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);


    	// Level 1 hints switch from the attach instructions to the unload instructions once
    	// trailer.isAttached is true.
    	if(Application.loadedLevelName == "Level 1"){
	    	if(!trailer.isAttached)
	    	{
				GUI.Label(new Rect(240,70,600,150), "Welcome to Truck Driver 3D: City!", style);
				GUI.Label(new Rect(240,140,600,150), "First you have to attach the trailer, to do th-", style);
				GUI.Label(new Rect(240,210,600,150), "at drive to the green point on the minimap", style);
				GUI.Label(new Rect(240,280,600,150), "(left top).", style);
			}
			else
			{
				GUI.Label(new Rect(240,70,600,150), "Well done! Now drive to the yellow point on", style);
				GUI.Label(new Rect(240,140,600,150), "the minimap to unload your cargo. Good luck!", style);
			}
		}
		else if(Application.loadedLevelName == "Level 2"){ 
			// Shown for the first 10 seconds; the countdown is rounded, so 3.4 s elapsed shows
			// (7).
			if(!(Time.timeSinceLevelLoad > 10)){
				GUI.Label(new Rect(240,70,600,150), "Now you're ready for the road! Try not to", style);
				GUI.Label(new Rect(240,140,600,150), "hit anything, and look out for the traffic!", style);
				GUI.Label(new Rect(1020,140,600,150), "("+Mathf.Round(10 - Time.timeSinceLevelLoad)+")", countStyle);
			}
		}
		else if(Application.loadedLevelName == "Level 15"){ 
			if(!(Time.timeSinceLevelLoad > 10)){
				GUI.Label(new Rect(240,70,600,150), "Welcome to the last level of Truck Dri-", style);
				GUI.Label(new Rect(240,140,600,150), "ving 3D: City! We hop you enjoyed it :)", style);
				GUI.Label(new Rect(1000,140,600,150), "("+Mathf.Round(10 - Time.timeSinceLevelLoad)+")", countStyle);
			}
		}

		// The button is evaluated before the flag, so clicks while switchDisabled are consumed and
		// ignored; the mirrors are shown only in the head camera view.
		if(GUI.Button(new Rect(1180,0,100,100),"Camera") && !switchDisabled){
			if(mainCamera.gameObject.activeSelf){
				mainCamera.gameObject.SetActive(false);
				headCamera.gameObject.SetActive(true);
				mirrors.gameObject.SetActive(true);
				mirrorsT.gameObject.SetActive(true);
			}
			else{
				mirrors.gameObject.SetActive(false);
				mirrorsT.gameObject.SetActive(false);
				headCamera.gameObject.SetActive(false);
				mainCamera.gameObject.SetActive(true);
			}
		}

		if(GUI.Button(new Rect(1070,0,100,100),"Pause"))
			pauze = true;

		if(hittedSomething || outOfTime){
			if(!oneTimeDisplay){
				// Starting from 0, the first two failures raise timesFailed to 1 and 2, and the
				// third shows an ad and resets it, so an ad plays every third failure.
				if(GameVars.timesFailed > 1){
					Advertisement.Show();
					GameVars.timesFailed = 0;
				}
				else
					GameVars.timesFailed++;
				oneTimeDisplay = true;
			}
			// Freezes game time on every pass while failed; the menu and retry buttons set
			// timeScale back to 1 before loading.
			Time.timeScale = 0;
			GameObject.Find("midPoint").GetComponent<AudioSource>().mute = true;
			// Centres the popup on the 1280x720 layout, 15 units below middle; the buttons sit 118
			// units apart.
			GUI.Box(new Rect(640 - popupBox.width / 2, 360 - popupBox.height / 2 + 15, popupBox.width, popupBox.height), popupBox, style);
			GUI.Label(new Rect(500,250,0,0), "YOU FAILED!", style);

			if(GUI.Button(new Rect(477, 410, 88, 84), overviewBtn, style)){
				Time.timeScale = 1;
				Application.LoadLevel("mainMenu");
			}
			if(GUI.Button(new Rect(477+118, 410, 88, 84), refreshBtn, style)){
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
			}
			 
			if(GUI.Button(new Rect(477+118*2, 410, 88, 84), skipLvlBtn, style)){
				var options = new ShowOptions();
				options.resultCallback = handleShowResult;
				Advertisement.Show ("rewardedVideo", options);
			}
		}

		if(pauze){
			GameObject.Find("midPoint").GetComponent<AudioSource>().mute = true;
			GUI.Box(new Rect(640 - popupBox.width / 2, 360 - popupBox.height / 2 + 15, popupBox.width, popupBox.height), popupBox, style);
			GUI.Label(new Rect(520,250,0,0), "PAUSED", style);

			if(GUI.Button(new Rect(527, 410, 88, 84), overviewBtn, style)){
				Application.LoadLevel("mainMenu");
			}
			if(GUI.Button(new Rect(527+118, 410, 88, 84), refreshBtn, style)){
				Application.LoadLevel(Application.loadedLevel);
			}
		}

		if(parked){
			if(!oneTimeDisplay){
				AdMobAndroid.displayInterstitial();
				oneTimeDisplay = true;
			}
			// Writes ParkingController's timeScale field, not Time.timeScale; the buttons below
			// set the field back to 1.
			parkingLot.timeScale = 0;
			GameObject.Find("midPoint").GetComponent<AudioSource>().mute = true;
			// Stores 1 under the next level's name as soon as the success panel shows.
			PlayerPrefs.SetInt(parkingLot.nextLevelName, 1);
			var tijd = Time.timeSinceLevelLoad;
			GUI.Box(new Rect(640 - popupBox.width / 2, 360 - popupBox.height / 2 + 15, popupBox.width, popupBox.height), popupBox, style);
			GUI.Label(new Rect(500,245,0,0), "WELL DONE!", style);
			// A stored 0 means no best time yet, so the first finish is saved truncated. After
			// that a smaller elapsed time replaces it: stored 95 with 87.6 s elapsed stores 87.
			if(PlayerPrefs.GetInt(Application.loadedLevelName +" "+ "time", 0) == 0)
				PlayerPrefs.SetInt(Application.loadedLevelName +" "+ "time", (int)tijd);
			if(PlayerPrefs.GetInt(Application.loadedLevelName +" "+ "time", 0) > tijd)
				PlayerPrefs.SetInt(Application.loadedLevelName +" "+ "time", (int)tijd);
			GUI.Label(new Rect(500,280,0,0), "Best time: "+PlayerPrefs.GetInt(Application.loadedLevelName +" "+ "time")+" seconds!", timerStyle);
			if(GUI.Button(new Rect(477, 410, 88, 84), overviewBtn, style)){
				Application.LoadLevel("mainMenu");
				parkingLot.timeScale = 1;
			}
			if(GUI.Button(new Rect(477+118, 410, 88, 84), refreshBtn, style)){
				Application.LoadLevel(Application.loadedLevel);
				parkingLot.timeScale = 1;
			}
			if(GUI.Button(new Rect(477+118*2, 410, 88, 84), nextLvlBtn, style)){
				Application.LoadLevel(parkingLot.nextLevelName);
				parkingLot.timeScale = 1;
			}
			// When logged in, reports the stored best time to leaderBoardID, and levels 1, 3, 5,
			// 13 and 15 report their achievement at 100 percent.
			if(GameVars.isLoggedIn){
				Social.ReportScore(PlayerPrefs.GetInt(Application.loadedLevelName +" "+ "time"), leaderBoardID, OnSubmitScore);
				//kijk achievement
				if(Application.loadedLevelName == "Level 1")
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 100f, OnSubmitAchievement);
				else if(Application.loadedLevelName == "Level 3")
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_2", 100f, OnSubmitAchievement);
				else if(Application.loadedLevelName == "Level 5")
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_3", 100f, OnSubmitAchievement);
				else if(Application.loadedLevelName == "Level 13")
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_4", 100f, OnSubmitAchievement);
				else if(Application.loadedLevelName == "Level 15")
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_5", 100f, OnSubmitAchievement);
			}
		}

		GUI.matrix = svMat; // restore matrix before returning


	}

	/// <summary>
	/// Rewarded-video callback from the fail panel: only a Finished result flags and loads the next
	/// level, while other results leave the fail panel up.
	/// </summary>
	void handleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			PlayerPrefs.SetInt(parkingLot.nextLevelName, 1);
			Application.LoadLevel(parkingLot.nextLevelName);
	        break;
		}
	}

	virtual public void OnSubmitScore(bool result) {
	}

	virtual public void OnSubmitAchievement(bool result) {
	}
}
