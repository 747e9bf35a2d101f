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
		Program.Start();
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	static string Run (params string[] commands){
		var output = new StringWriter();
		var console = Console.Out;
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
		Run("wait 0.04");
		return Run(commands);
	}

	[Fact]
	public void StartUpKeepsCityAndTrafficAndLandsInMainMenu (){
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("city"));
		Assert.NotNull(GameObject.Find("traffic"));
		Assert.Null(GameObject.Find("startUp"));
	}

	[Fact]
	public void LevelButtonsLoadLevelOneAndUnlockedLevels (){
		Run("press mainMenu acceptPolicy", "tap 490 620", "tap 420 190");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		PlayerPrefs.SetInt("Level 2", 1);
		Run("tap 420 190");
		Assert.Equal("Level 2", Application.loadedLevelName);
		Application.LoadLevel("mainMenu");
		Run("wait 0.04", "tap 490 620", "tap 190 190");
		Assert.Equal("Level 1", Application.loadedLevelName);
	}

	[Fact]
	public void PausePopupLoadsMainMenuOrReloadsTheLevel (){
		var look = Play("Level 3", "tap 1120 50", "look");
		Assert.Contains("Label \"PAUSED\"", look);
		Assert.Contains("Button \"refresh\" at 645,410", look);
		Assert.DoesNotContain("PAUSED", Run("tap 690 450", "wait 0.02", "look"));
		Assert.Equal("Level 3", Application.loadedLevelName);
		Run("tap 1120 50", "tap 570 450");
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void HitShowsFailPopup (){
		var look = Play("Level 2", "hit", "look");
		Assert.Contains("Label \"YOU FAILED!\"", look);
		Assert.Contains("Button \"skipLevel\"", look);
	}
}
