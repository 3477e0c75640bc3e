// Stand-in for the ad plug-in's Java class, reached through AndroidJavaObject. There is no ad
// network: an interstitial counts as loaded once asked for, and showing it logs and counts it.
using UnityEngine;

namespace com.example.googleplayplugin {
	public class playads {
		public static int displays;
		string unitId;
		public void playintads(string unitId) { this.unitId = unitId; }
		public bool isInterstitialLoaded() { return unitId != null; }
		public void displayInterstitial() {
			displays++;
			Debug.Log("Interstitial " + unitId + " shown");
		}
	}
}
