/*
 * Handles the rate-us popup. Close hides it. Rate opens the app's Play Store page by bundle
 * identifier, stores HasRate as 0, then hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsUiController : MonoBehaviour{

	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ClosePress ()
	{
		this.gameObject.SetActive (false);
	}

	public void RatePress ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
		PlayerPrefs.SetInt ("HasRate", 0);
		this.gameObject.SetActive (false);
	}
}
