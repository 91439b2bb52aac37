/*
 * Runs the main menu by switching which panel GameObject is active: the menu, mode choice, loading
 * screen or exit prompt. On start it fills in first-run defaults for two scores and a sound flag
 * in PlayerPrefs, shows the stored scores, and sets the sound icons and background AudioSource
 * from the flag. Every button handler plays a click sound only while the flag is 1. The level
 * buttons start a scene load that is held back, while a repeating startLoading call fills the
 * loading bar and lets the scene activate only once the bar is full.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour {

	public GameObject menu;
	public GameObject mode;
	public GameObject loading;
	public GameObject exit;
	public GameObject sound_on;
	public GameObject sound_off;

	public Text practice_Score;
	public Text shooting_Score;

	public Image loading_image;

	public AudioClip button_sound;

	public GoogleAnalyticsV3 googleAnalytics;

	/// <summary>
	/// Set by a level button and null until then; startLoading checks for that.
	/// </summary>
	AsyncOperation result;

	void Start () {
		// Defaults are written only when a key is missing, so stored scores and the sound choice
		// survive restarts.
		if(!PlayerPrefs.HasKey("practice_score")){
			PlayerPrefs.SetInt("practice_score",0);
		}

		if(!PlayerPrefs.HasKey("shooting_score")){
			PlayerPrefs.SetInt("shooting_score",0);
		}

		if(!PlayerPrefs.HasKey("sound")){
			PlayerPrefs.SetInt("sound",1);
		}

		// Any stored value other than 1 counts as sound off.
		if(PlayerPrefs.GetInt("sound")==1){
			sound_on.SetActive(true);
			sound_off.SetActive(false);
			GetComponent<AudioSource>().Play();
		}
		else{
			sound_on.SetActive(false);
			sound_off.SetActive(true);
			GetComponent<AudioSource>().Stop();
		}

		menu.SetActive(true);

		practice_Score.text = PlayerPrefs.GetInt("practice_score").ToString();
		shooting_Score.text = PlayerPrefs.GetInt("shooting_score").ToString();

		googleAnalytics.LogScreen ("Main Menu");

		AdsManager.instance.showBanner ();
	}
	
	public void Update () {
		// Escape steps back from the menu to the exit prompt, or from mode choice to the menu;
		// while the exit prompt or loading screen is showing, it does nothing.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(menu.activeSelf){
				menu.SetActive(false);
				exit.SetActive(true);
			}else if(mode.activeSelf){
				menu.SetActive(true);
				mode.SetActive(false);
			}
		}
	}

	public void playPressed(){
		if(PlayerPrefs.GetInt("sound")==1){
			GetComponent<AudioSource>().PlayOneShot(button_sound);
		}

		menu.SetActive(false);
		mode.SetActive(true);
	}

	public void RateusPressed(){
		if(PlayerPrefs.GetInt("sound")==1){
			GetComponent<AudioSource>().PlayOneShot(button_sound);
		}
		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.fenrovex.cowboy.shooting.gang.shootout");
	}

	public void morePressed(){
		if(PlayerPrefs.GetInt("sound")==1){
			GetComponent<AudioSource>().PlayOneShot(button_sound);
		}
		
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Fenrovex");
	}

	public void exitPressed(){
		if(PlayerPrefs.GetInt("sound")==1){
			GetComponent<AudioSource>().PlayOneShot(button_sound);
		}

		exit.SetActive(true);
		menu.SetActive(false);
	}

	/// <summary>
	/// Flips the stored flag and updates the icons and music to match. The click sound plays only
	/// when sound is turned on, because the flag has already been set to 1 at that point.
	/// </summary>
	public void soundPressed(){
		if(PlayerPrefs.GetInt("sound")==1){
			sound_on.SetActive(false);
			sound_off.SetActive(true);
			GetComponent<AudioSource>().Stop();
			PlayerPrefs.SetInt("sound",0);
		}else{
			sound_on.SetActive(true);
			sound_off.SetActive(false);
			GetComponent<AudioSource>().Play();
			PlayerPrefs.SetInt("sound",1);

			if(PlayerPrefs.GetInt("sound")==1){
				GetComponent<AudioSource>().PlayOneShot(button_sound);
			}
		}
	}

	public void level1Pressed(){
		if(PlayerPrefs.GetInt("sound")==1){
			GetComponent<AudioSource>().PlayOneShot(button_sound);
		}

		loading.SetActive(true);
		mode.SetActive (false);

		// The first tick can run before result is assigned, so startLoading's null check keeps it
		// from releasing a load that does not exist yet.
		InvokeRepeating ("startLoading", 0.0f, 0.1f);

		// The scene at build index 2 loads in the background but stays inactive until startLoading
		// sets allowSceneActivation.
		result = Application.LoadLevelAsync (2);
		result.allowSceneActivation = false;

	}

	public void level2Pressed(){
		if(PlayerPrefs.GetInt("sound")==1){
			GetComponent<AudioSource>().PlayOneShot(button_sound);
		}

		loading.SetActive(true);
		mode.SetActive (false);
		
		InvokeRepeating ("startLoading", 0.0f, 0.1f);
		
		// Same as level 1, but for build index 3.
		result = Application.LoadLevelAsync (3);
		result.allowSceneActivation = false;
	}

	public void backPressed(){
		if(PlayerPrefs.GetInt("sound")==1){
			GetComponent<AudioSource>().PlayOneShot(button_sound);
		}

		menu.SetActive(true);
		mode.SetActive(false);
	}

	public void yesPressed(){
		if(PlayerPrefs.GetInt("sound")==1){
			GetComponent<AudioSource>().PlayOneShot(button_sound);
		}

		Application.Quit();
	}

	public void noPressed(){
		if(PlayerPrefs.GetInt("sound")==1){
			GetComponent<AudioSource>().PlayOneShot(button_sound);
		}

		menu.SetActive(true);
		exit.SetActive(false);
	}

	private void startLoading(){
		// Adds 0.015 every 0.1 s, so an empty bar takes about 67 ticks, roughly 6.7 seconds, to
		// fill, whatever the real load progress is.
		loading_image.fillAmount += 0.015f;
		
		if (loading_image.fillAmount >= 1.0f && result!=null) {
	
			CancelInvoke("startLoading");
			result.allowSceneActivation = true;
		}
	}
}
