/*
 * Runs one timed shooting round. create launches pooled bottles, and later bombs and clocks, at a
 * rising rate, while shoot spends a bullet and tests what lies under the pointer. isover is true
 * while the round is live; running out of time or hitting a bomb sets it false and calls gameover,
 * which adds the score to the saved practice_score and shows an interstitial. fireindex counts
 * spent bullets and blocks shooting until reloadPressed refills them. AdsManager.instance must
 * already exist from an earlier scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class BottleHandling : MonoBehaviour {
	public static bool isover=true;
	public GameObject gameplay_panel;
	public GameObject gamepause_panel;
	public GameObject gameover_panel;
	public GameObject gameover_buttons;
	public GameObject[] bullets;
	public GameObject bulletbg1;
	public GameObject bulletbg2;
	public GameObject[] bottles;
	public GameObject[] bombs;
	public GameObject[] clock;
	public AudioSource reload_audio;
	public AudioClip bomb_sound;
	public AudioClip firesound;
	public AudioClip reloadsound;
	public AudioClip emptysound;
	[HideInInspector]
	public int fireindex=0;
	int total=0;
	int index = 0;
	int b_index = 0;
	int c_index = 0;
	int score = 0;
	public Text time;
	int total_time = 60;
	public Text score_text;
	bool is_random = false;
	bool is_pause = false;
	bool is_reload = false;
	public GoogleAnalyticsV3 googleAnalytics;
	void Start () {
		// isover is static and outlives the scene, so it has to be set true again on each load.
		isover = true;
		InvokeRepeating ("create",1,1.2f);
		gameplay_panel.SetActive (true);
		gameover_buttons.SetActive (false);

		if(PlayerPrefs.GetInt("sound")==1)
		{
			GetComponent<AudioSource>().Play();
		}
		else
		{
			GetComponent<AudioSource>().Stop();
		}
		AdsManager.instance.bannerView.Hide ();
		AdsManager.instance.loadInterstitial(0);
		googleAnalytics.LogScreen ("Practice Mode");
	}
	void Update(){
		if (Time.timeSinceLevelLoad > total_time) {
			if (isover) {
				isover = false;
				gameover ();
				CancelInvoke ("create");
			}
		} else {
			// Counts down from total_time, e.g. 60 s with 12.7 s elapsed shows 47; each clock hit
			// adds 5 s to total_time.
			time.text = "" + (int)(total_time-Time.timeSinceLevelLoad);
		}
	}
	void shoot()
	{
		if (isover && fireindex < bullets.Length) {
			RaycastHit2D hit_obj = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector3.forward);
			// fire runs before the hit test, so a miss still costs a bullet.
			fire ();
			if (hit_obj) {
				if (hit_obj.collider.tag == "bottle") {
					print ("bottle");
					hit_obj.collider.gameObject.GetComponent<Bottle> ().destroy ();
					score++;
					score_text.text = "" + score;
				} else if (hit_obj.collider.tag == "bomb") {
					isover = false;
					GetComponent<AudioSource>().PlayOneShot (bomb_sound);
					gameover ();
					hit_obj.collider.gameObject.SetActive (false);
					score_text.text = "" + score;
				} else if (hit_obj.collider.tag == "clock") {
					total_time += 5;
					hit_obj.collider.gameObject.SetActive (false);
				}
			}
		} else {
			// Also reached after the round has ended, so the trigger just clicks empty.
			GetComponent<AudioSource>().PlayOneShot (emptysound);
		}

	}
	void create()
	{
		if (isover) {
			if (is_random) {
				// Bombs win ties: from total 30 on, 30 and 60 give bombs, 40 and 50 give clocks,
				// everything else a bottle.
				if (total % 6 == 0) {
					print ("hello");
					bombs[b_index].SetActive (true);
					bombs[b_index].GetComponent<Bottle> ().creatbottle ();
					b_index++;
					total++;
				} else if (total % 10 == 0) {
					print ("hello");
					clock[c_index].SetActive (true);
					clock[c_index].GetComponent<Bottle> ().creatbottle ();
					c_index++;
					total++;
				} else {
					print ("hello");
					bottles [index].SetActive (true);
					bottles [index].GetComponent<Bottle> ().creatbottle ();
					index++;
					total++;
				}
			} else {
				print ("hello");
				bottles [index].SetActive (true);
				bottles [index].GetComponent<Bottle> ().creatbottle ();
				index++;
				total++;
			}
			// Each pool is reused round-robin, so an object still in flight gets relaunched from
			// the bottom.
			if (index == bottles.Length) {
				index = 0;
			}
			if (b_index == bombs.Length) {
				b_index = 0;
			}
			if (c_index == clock.Length) {
				c_index = 0;
			}
			// code for speed
			if(total==10)
			{
				CancelInvoke("create");
				InvokeRepeating ("create",1,1f);
			}
			else if(total==15)
			{
				CancelInvoke("create");
				InvokeRepeating ("create",1,0.8f);
			}
			else if(total==20)
			{
				CancelInvoke("create");
				InvokeRepeating ("create",1,0.6f);
			}
			else if (total==30)
			{
				is_random = true;
				CancelInvoke("create");
				InvokeRepeating ("create",1,0.5f);
			}
			else if (total==45)
			{
				CancelInvoke("create");
				InvokeRepeating ("create",1,0.4f);
			}
		}
	}
	public void pausepressed()
	{
		Time.timeScale = 0f;
		if(reload_audio.isPlaying)
		{
			// Remembers the out-of-ammo loop so resume can restart it.
			is_reload = true;
			reload_audio.Stop();
		}
		gamepause_panel.SetActive (true);
		gameplay_panel.SetActive (false);
		is_pause=true;
	}
	public void resume()
	{
		Time.timeScale = 1f;
		if(is_reload)
		{
			is_reload = false;
			reload_audio.Play();
		}
		gamepause_panel.SetActive (false);
		gameplay_panel.SetActive (true);
		is_pause=false;
	}
	public void restart()
	{
		// timeScale survives scene loads, so it is reset here after a pause.
		Time.timeScale = 1f;
		Application.LoadLevel (Application.loadedLevel);
	}
	public void home()
	{
		// gameover already saves the score, so only a paused round adds it here.
		if (is_pause) {
			PlayerPrefs.SetInt ("practice_score", PlayerPrefs.GetInt ("practice_score") + score);
		}
		Time.timeScale = 1f;
		Application.LoadLevel (1);
	}
	public void shootPressed(){
		shoot ();
	}
	public void reloadPressed(){
		if (fireindex > 0) {
			GetComponent<AudioSource>().PlayOneShot (reloadsound);
			reload_audio.Stop ();
			for (int i = 0; i < bullets.Length; i++) {
				bullets [i].SetActive (true);
			}
			bulletbg1.SetActive (true);
			bulletbg2.SetActive (false);
			fireindex = 0;
			GetComponent<AudioSource>().volume=0.8f;
		}
	}
	public void fire()
	{
		GetComponent<AudioSource>().PlayOneShot (firesound);
		if (fireindex<bullets.Length) {
			bullets [fireindex].SetActive (false);
			fireindex++;
		} 
		if (fireindex == bullets.Length) {
			bulletbg1.SetActive (false);
			bulletbg2.SetActive (true);
			reload_audio.Play();
			// With n bullets the nth shot empties the clip: the empty background and reload loop
			// come on and the main source drops to 0.2 until reloadPressed.
			GetComponent<AudioSource>().volume=0.2f;
		}
	}

	void gameover()
	{
		gameover_panel.SetActive(true);
		gameplay_panel.SetActive (false);
		reload_audio.Stop ();
		PlayerPrefs.SetInt ("practice_score",PlayerPrefs.GetInt ("practice_score")+score);
		Invoke ("showad",1f);
		// Invoke runs on scaled time, and an open interstitial holds timeScale at 0, so the
		// buttons also wait out the ad.
		Invoke ("showbuttons",3f);
	}
	void showbuttons(){
		gameover_buttons.SetActive (true);
	}
	void showad(){
		AdsManager.instance.showInterstitial (0);
	}
}
