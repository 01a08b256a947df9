// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad service here. Initialize makes the
// placements ready; Show prints the placement and answers Finished, unless a test set another result.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool initialized;

		// Set only by tests, to reach the Skipped and Failed branches.
		public static ShowResult result = ShowResult.Finished;

		public static void Initialize (string gameId) {
			initialized = true;
		}

		public static bool IsReady (string placementId) {
			return initialized;
		}

		public static void Show (string placementId, ShowOptions showOptions) {
			Engine.Print ("[ad] " + placementId);
			if (showOptions != null && showOptions.resultCallback != null) {
				showOptions.resultCallback (result);
			}
		}

		internal static void Clear () {
			initialized = false;
			result = ShowResult.Finished;
		}
	}
}
