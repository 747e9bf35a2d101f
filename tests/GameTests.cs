/*
 * Drives the game as a player would, through Program.Command, and checks what it prints and what
 * the scene's objects hold. The constructor brings every static setting back to its start and
 * replays the start-up, so each test begins at the main menu. Run captures the console around a
 * batch of commands. Play loads a level and lets it start before running more, and Park sends the
 * contacts that finish a level and waits for the popup. Tap positions are screen pixels, so where
 * one lands depends on the script's layout size over Screen.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Plays the game through the example's scenes and commands. The engine's state is static, so the
/// tests run one at a time, each from scene 0 with PlayerPrefs cleared and GameVars reset.
/// </summary>
public class GameTests {
	/// <summary>
	/// Without this, the previous test's objects, kept ones among them, would stay in the scene.
	/// timeScale and Screen are reset because tests here change them: a failure sets timeScale to
	/// 0, and one test uses 1920x1200.
	/// </summary>
	public GameTests (){
		Player.objects.Clear();
		PlayerPrefs.DeleteAll();
		GameVars.isLoggedIn = false;
		GameVars.timesFailed = 0;
		Social.signIn = false;
		Advertisement.result = ShowResult.Failed;
		Time.timeScale = 1;
		Screen.width = 1280;
		Screen.height = 720;
		Screen.sleepTimeout = 0;
		Program.Start();
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	static string Run (params string[] commands){
		var output = new StringWriter();
		var console = Console.Out;
		// Restored in finally so a throwing command does not leave later output captured.
		Console.SetOut(output);
		try {
			foreach (var command in commands)
				Program.Command(command);
		}
		finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	static string Play (string level, params string[] commands){
		Application.LoadLevel(level);
		// Two frames: the first builds the level at its end, and the second gives its scripts
		// Awake, Start and a first update. Their output is dropped.
		Run("wait 0.04");
		return Run(commands);
	}

	static string Park (){
		// Four contacts in a row start unloading, and the 3 s wait covers the time until the
		// unloading test sees parked set, so look shows the popup.
		return Run("enter ParkingTrigger", "enter ParkingTrigger", "enter ParkingTrigger", "enter ParkingTrigger", "wait 3", "look");
	}

	static GameObject Find (string name){ return GameObject.Find(name); }
	static WheelCollider Wheel (string name){ return Find(name).GetComponent<WheelCollider>(); }
	static touchInput Truck { get { return Find("truck").GetComponent<touchInput>(); } }

	[Fact]
	public void StartUpKeepsCityAndTrafficAndLandsInMainMenu (){
		// The constructor's three frames leave the startUp object gone, while city and traffic
		// outlive the scene change.
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.NotNull(Find("city"));
		Assert.NotNull(Find("traffic"));
		Assert.Null(Find("startUp"));
	}

	[Fact]
	public void PrivacyPolicyComesFirstAndAcceptingOpensTheMenu (){
		Assert.NotNull(Find("textHolder"));
		Assert.DoesNotContain("Button", Run("look"));
		Assert.Contains("OpenURL http://www.studio.example/privacy-policy.html", Run("press mainMenu leanMorePolicy"));
		var accept = Run("press mainMenu acceptPolicy", "look");
		Assert.Contains("Advertisement Initialize", accept);
		Assert.Contains("Social Authenticate: False", accept);
		// Splitting on "Button" and subtracting one counts its occurrences: four buttons drawn.
		Assert.Equal(4, accept.Split("Button").Length - 1);
		Assert.Null(Find("textHolder"));
		Assert.Equal(1, PlayerPrefs.GetInt("acceptPolicy"));
		Assert.Equal(1, PlayerPrefs.GetInt("socialSignIn"));
		Assert.DoesNotContain("Authenticate", Run("press mainMenu acceptPolicy"));
		Application.LoadLevel("mainMenu");
		Assert.Equal(4, Run("wait 0.04", "look").Split("Button").Length - 1);
		Assert.Null(Find("textHolder"));
	}

	[Fact]
	public void MenuButtonsOnAScaledScreen (){
		PlayerPrefs.SetInt("acceptPolicy", 1);
		Application.LoadLevel("mainMenu");
		// Against the menu's 1280x800 layout this screen scales both ways by 1.5, so tap 1100 1000
		// lands at 733,667 in layout terms.
		Run("wait 0.04", "screen 1920 1200");
		Assert.Contains("OpenURL market://details?id=com.example.truckdriver3dcity", Run("tap 1100 1000"));
		Assert.Contains("OpenURL https://www.facebook.com/ExampleStudio", Run("tap 1850 50"));
		Assert.DoesNotContain("ShowLeaderboardUI", Run("tap 100 100"));
		Assert.Equal(1, PlayerPrefs.GetInt("socialSignIn"));
		// With sign-in succeeding, this tap only signs in; the leaderboard opens on the next one.
		Assert.DoesNotContain("ShowLeaderboardUI", Run("signin yes", "tap 100 100"));
		Assert.True(GameVars.isLoggedIn);
		Assert.Contains("ShowLeaderboardUI", Run("tap 100 100"));
		Run("tap 700 1000");
		Assert.Null(Find("mainMenu"));
		Assert.NotNull(Find("levelButtons"));
	}

	[Fact]
	public void LevelButtonsLoadLevelOneAndUnlockedLevels (){
		// On the 1280x720 screen the 1280x800 layout shrinks to 0.9 vertically, so tap 420 190
		// falls in the first row's second button (x 320 to 520, y 135 to 243). That button is
		// Level 2, which is still locked.
		Run("press mainMenu acceptPolicy", "tap 490 620", "tap 420 190");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		PlayerPrefs.SetInt("Level 2", 1);
		Run("tap 420 190");
		Assert.Equal("Level 2", Application.loadedLevelName);
		Application.LoadLevel("mainMenu");
		// 190 190 is in the first button, Level 1, which is always open.
		Run("wait 0.04", "tap 490 620", "tap 190 190");
		Assert.Equal("Level 1", Application.loadedLevelName);
	}

	[Fact]
	public void PedalsSteeringDragAndExhaust (){
		// In the pedals' 1280x720 layout at scale 1, 1220 660 is on Gas and 190 660 on Right; 1090
		// 660 below is on Reverse.
		Play("Level 1", "hold 1220 660 190 660 2");
		Assert.Equal(-1, Screen.sleepTimeout);
		Assert.Equal(-2, Find("truck").GetComponent<Rigidbody>().centerOfMass.y);
		Assert.Equal(-150, Wheel("FrontRightWheel").motorTorque);
		Assert.Equal(45, Wheel("FrontLeftWheel").steerAngle);
		Assert.Equal(12, Find("exhaust").GetComponent<ParticleSystem>().emissionRate);
		Run("hold 1090 660 2");
		Assert.Equal(150, Wheel("FrontLeftWheel").motorTorque);
		Find("truck").GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
		// Each rpm change is followed by a frame so the scripts read it.
		Run("rpm 750", "wait 0.02");
		Assert.Equal(0.5f, Find("truck").GetComponent<Rigidbody>().drag);
		Assert.Equal(0, Find("exhaust").GetComponent<ParticleSystem>().emissionRate);
	}

	[Fact]
	public void GearsShiftToTheGearsThatFitAndStayWhenNoneDoes (){
		Play("Level 1", "rpm 1000", "wait 0.02");
		Assert.Equal(2, Truck.CurrentGear);
		Run("rpm 400", "wait 0.02");
		Assert.Equal(1, Truck.CurrentGear);
		Run("rpm 100", "wait 0.02");
		Assert.Equal(1, Truck.CurrentGear);
		Run("rpm 5000", "wait 0.02");
		Assert.Equal(1, Truck.CurrentGear);
	}

	[Fact]
	public void WheelMeshSpinsByRpmAfterColliderRotationAndSteerAngle (){
		Play("Level 1");
		var collider = Find("FrontLeftWheel").transform;
		collider.rotation = Quaternion.Euler(0, 0, 30);
		Run("rpm 100", "hold 190 660 2");
		// 12 equals 100 rpm × 360 / 60 × 0.02, the degrees turned in one frame; 45 is the full
		// steer that holding Right gives above.
		var expected = collider.rotation * Quaternion.Euler(12, 45, 0);
		var mesh = Find("FrontLeftWheelMesh").transform.rotation;
		// q and -q are the same rotation, so the absolute dot product of the two quaternions is
		// compared with 1 to four places.
		Assert.Equal(1, Math.Abs(expected.x * mesh.x + expected.y * mesh.y + expected.z * mesh.z + expected.w * mesh.w), 4);
	}

	[Fact]
	public void TrailerAttachesOnceOnATrailerContact (){
		Play("Level 1", "enter ParkingTrigger");
		Assert.False(Find("truck").GetComponent<attachTrailer>().isAttached);
		Find("attachPoint").transform.position = new Vector3(0, 1, -3);
		Run("enter Trailer");
		var joint = Find("truck").GetComponent<CharacterJoint>();
		Assert.Same(Find("trailer").GetComponent<Rigidbody>(), joint.connectedBody);
		Assert.Equal(-3, joint.connectedAnchor.z);
		Assert.Null(Find("truckPlace"));
		Assert.Null(Find("support"));
		Assert.Null(Find("attachPoint").GetComponent<NJGMapItem>());
		Assert.Equal(-5.5f, Find("midPoint").transform.localPosition.z);
		var camera = Find("Main Camera").GetComponent<cameraRotation>();
		Assert.Equal((11.5f, 11, 13), (camera.distance, camera.min, camera.max));
		Assert.Equal(-11.5f, camera.transform.localPosition.z);
		Run("wait 0.9");
		Assert.NotNull(Find("truck").GetComponent<AudioSource>());
		// The waits add up to 1 s, and a second Trailer contact must then not add another joint.
		Run("wait 0.1", "enter Trailer");
		Assert.Null(Find("truck").GetComponent<AudioSource>());
		Assert.Single(Find("truck").GetComponents<CharacterJoint>());
	}

	[Fact]
	public void FourthParkingContactUnloadsTheTrailer (){
		// With an exit between them, four entries are not enough; the next one starts unloading.
		Play("Level 1", "enter ParkingTrigger", "enter ParkingTrigger", "enter ParkingTrigger", "exit ParkingTrigger", "enter ParkingTrigger");
		Assert.Null(Find("unloadCamera"));
		Run("enter ParkingTrigger");
		Assert.Null(Find("Main Camera"));
		Assert.Null(Find("headCamera"));
		Assert.Null(Find("mirrors"));
		Assert.NotNull(Find("unloadCamera"));
		Assert.Equal(1000, Wheel("FrontRightWheel").brakeTorque);
		// The stages come due 2, 2.5 and 3 s after the unloading contact.
		Run("wait 2");
		Assert.Null(Find("cargoTrailer"));
		Assert.Null(Find("cargoPlace"));
		Run("wait 0.5");
		Assert.NotNull(Find("cargoPlace"));
		Assert.False(Find("ingameGUI").GetComponent<ingameGUI>().parked);
		Run("wait 0.5");
		Assert.True(Find("ingameGUI").GetComponent<ingameGUI>().parked);
	}

	[Fact]
	public void SuccessPopupKeepsTheBestTimeAndReportsIt (){
		GameVars.isLoggedIn = true;
		// About 5 s since the level loaded: the 2 s wait plus Park's 3.
		var first = Play("Level 1", "wait 2") + Park();
		Assert.Contains("Label \"WELL DONE!\"", first);
		Assert.Contains("Best time: 5 seconds!", first);
		Assert.Contains("Social ReportScore 5 LEADERBOARD_LEVEL_1_ID", first);
		Assert.Contains("Social ReportProgress YOUR_ACHIEVEMENT_ID_1", first);
		// Two pieces mean exactly one interstitial was displayed.
		Assert.Equal(2, first.Split("AdMob displayInterstitial").Length);
		Assert.Equal(1, PlayerPrefs.GetInt("Level 2"));
		// On the success popup 640 450 replays the level and 757 450 goes on; the faster replay
		// lowers the best time to 3.
		Run("tap 640 450", "wait 0.04");
		Assert.Contains("Best time: 3 seconds!", Park());
		PlayerPrefs.SetInt("Level 1 time", 1);
		// The popup reads the stored best every frame, so a value written directly shows one frame
		// later.
		Assert.Contains("Best time: 1 seconds!", Run("wait 0.02", "look"));
		Run("tap 757 450", "wait 0.04");
		Assert.Equal("Level 2", Application.loadedLevelName);
		Assert.Contains("LEADERBOARD_LEVEL_2_ID", Park());
	}

	[Fact]
	public void FailPopupStopsTimeAndOffersRetryMenuAndSkip (){
		var look = Play("Level 2", "hit", "look");
		Assert.Contains("Label \"YOU FAILED!\"", look);
		Assert.Contains("Button \"skipLevel\"", look);
		// With timeScale 0, frames still play but add no game time.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Find("midPoint").GetComponent<AudioSource>().mute);
		// A skipped video leaves the level unskipped; a finished one below skips it and unlocks
		// the next.
		Assert.Contains("YOU FAILED!", Run("video Skipped", "tap 757 450", "wait 0.02", "look"));
		Assert.DoesNotContain("YOU FAILED!", Run("tap 640 450", "wait 0.02", "look"));
		Assert.Equal(1, Time.timeScale);
		// The newline tells the no-argument Show apart from the placement video's line. It is
		// expected on the third failure here, not the second.
		var video = "Advertisement Show" + Environment.NewLine;
		Assert.DoesNotContain(video, Run("hit", "tap 640 450", "wait 0.02"));
		Assert.Contains(video, Run("hit"));
		Run("video Finished", "tap 757 450", "wait 0.02");
		Assert.Equal("Level 3", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Level 3"));
		Run("hit", "tap 520 450");
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void PausePopupLoadsMainMenuOrReloadsTheLevel (){
		var look = Play("Level 3", "tap 1120 50", "look");
		Assert.Contains("Label \"PAUSED\"", look);
		// 645,410 is the refresh button's top-left corner on screen, so tap 690 450 lands on it.
		Assert.Contains("Button \"refresh\" at 645,410", look);
		Assert.DoesNotContain("PAUSED", Run("tap 690 450", "wait 0.02", "look"));
		Assert.Equal("Level 3", Application.loadedLevelName);
		Run("tap 1120 50", "tap 570 450");
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CameraButtonSwitchesViewsUnlessUnloading (){
		Play("Level 1", "tap 1230 50");
		Assert.Null(Find("Main Camera"));
		Assert.NotNull(Find("headCamera"));
		Assert.NotNull(Find("mirrorsT"));
		Run("tap 1230 50");
		Assert.NotNull(Find("Main Camera"));
		Assert.Null(Find("mirrors"));
		// During unloading, the camera button switches neither view back on.
		Run("enter ParkingTrigger", "enter ParkingTrigger", "enter ParkingTrigger", "enter ParkingTrigger", "tap 1230 50");
		Assert.Null(Find("Main Camera"));
		Assert.Null(Find("headCamera"));
	}

	[Fact]
	public void LevelHints (){
		Assert.Contains("Welcome to Truck Driver 3D", Play("Level 1", "look"));
		Assert.Contains("Well done! Now drive", Run("enter Trailer", "look"));
		// The hint is timed: it still shows after a 3.38 s wait and is gone 6.62 s later.
		Assert.Contains("(7)", Play("Level 2", "wait 3.38", "look"));
		Assert.DoesNotContain("Now you're ready", Run("wait 6.62", "look"));
		Assert.Contains("Welcome to the last level", Play("Level 15", "look"));
	}
}
