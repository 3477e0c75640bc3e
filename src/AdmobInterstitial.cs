/*
 * Loads an interstitial ad through an Android Java plugin on Awake, then polls it each frame and
 * shows the ad once it reports loaded.
 */
using UnityEngine;

public class AdmobInterstitial : MonoBehaviour{
	static AdmobInterstitial s_Controller;
	static AndroidJavaObject jo;
	public static string InterUnit_Id ="ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	static int iTime;
	public bool canShowInterstitial=true;
	void Awake(){
		Debug.Log("Interstitial call");
		s_Controller = this;
		jo = new AndroidJavaObject("com.example.googleplayplugin.playads");
		jo.Call("playintads",InterUnit_Id);
	}
	void Update(){
		if(jo.Call<bool>("isInterstitialLoaded") && canShowInterstitial==true){
			// Cleared before display, so the ad shows once unless the flag is set true again.
			canShowInterstitial=false;
			jo.Call("displayInterstitial");
		}
	}
}
