// Stand-ins for the ad services (AdMob through Prime31, Chartboost, Unity Ads), the sign-in
// services (Google Play Games, Unity's Social) and the minimap package: each call is printed and
// nothing reaches a service. signIn and result are the host's settings.
using System;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

namespace Prime31 {
	public static class AdMobAndroid {
		public static bool isInterstitialReady (){ Console.WriteLine("AdMob isInterstitialReady"); return false; }
		public static void requestInterstitial (string unitId){ Console.WriteLine("AdMob requestInterstitial " + unitId); }
		public static void displayInterstitial (){ Console.WriteLine("AdMob displayInterstitial"); }
	}
}

namespace ChartboostSDK {
	public enum CBLocation { MainMenu }
	public static class Chartboost {
		public static void showInterstitial (CBLocation location){ Console.WriteLine("Chartboost showInterstitial " + location); }
	}
}

namespace GooglePlayGames {
	public static class PlayGamesPlatform {
		public static void Activate (){ Console.WriteLine("PlayGamesPlatform Activate"); }
	}
}

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions { public Action<ShowResult> resultCallback; }
	public static class Advertisement {
		/// <summary>What a shown video answers; the host sets it.</summary>
		public static ShowResult result = ShowResult.Failed;
		public static void Initialize (string gameId){ Console.WriteLine("Advertisement Initialize " + gameId); }
		public static void Show (){ Console.WriteLine("Advertisement Show"); }
		public static void Show (string placementId, ShowOptions options){
			Console.WriteLine("Advertisement Show " + placementId + ": " + result);
			options.resultCallback(result);
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser { void Authenticate (Action<bool> callback); }
}

namespace UnityEngine {
	public static class Social {
		/// <summary>What sign-in answers; the host sets it.</summary>
		public static bool signIn;
		public static ILocalUser localUser = new LocalUser();
		public static void ShowLeaderboardUI (){ Console.WriteLine("Social ShowLeaderboardUI"); }
		public static void ReportScore (long score, string board, Action<bool> callback){ Console.WriteLine("Social ReportScore " + score + " " + board); }
		public static void ReportProgress (string achievementID, double progress, Action<bool> callback){ Console.WriteLine("Social ReportProgress " + achievementID + " " + progress); }

		class LocalUser : ILocalUser {
			public void Authenticate (Action<bool> callback){
				Console.WriteLine("Social Authenticate: " + signIn);
				callback(signIn);
			}
		}
	}
}

/// <summary>The minimap package's marker of an object on the map.</summary>
public class NJGMapItem : UnityEngine.MonoBehaviour {}
