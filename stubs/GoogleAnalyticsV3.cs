// Stand-in for the Google Analytics plugin's component: it sends nothing and prints each screen.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogScreen(string title) {
		print("screen " + title);
	}
}
