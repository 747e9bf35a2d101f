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

	[Fact]
	public void StartUpKeepsCityAndTrafficAndLandsInMainMenu (){
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("city"));
		Assert.NotNull(GameObject.Find("traffic"));
		Assert.Null(GameObject.Find("startUp"));
	}
}
