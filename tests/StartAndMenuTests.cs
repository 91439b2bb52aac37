/*
 * Drives the program through Game's helpers, which run the same start and commands as the console,
 * and checks the printed output together with the host's scenes, objects and saved settings. The
 * tests cover the ad requests at start, the banner across scenes, the menu's panels and Escape,
 * quitting, the sound toggle, the store links and the level buttons' loading. Each test starts the
 * program afresh through Program.Start, whose Host.Reset wipes the previous test's objects, scenes
 * and saved settings.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class StartAndMenuTests {
	[Fact]
	public void StartRequestsTheAdsThenLoadsTheMenuThreeSecondsLater() {
		string requests = Start();
		// 145 frames keep scene 0 just short of its 3 s; the 0.2 s wait below crosses that mark.
		Run("wait 2.9");
		Assert.Contains("banner banner-unit requested", requests);
		Assert.Contains("interstitial interstitial-unit requested", requests);
		Assert.Equal(0, Host.scene);
		// The score is saved while scene 0 is still up, so the 7 shown later proves the menu reads
		// it when it starts.
		PlayerPrefs.SetInt("practice_score", 7);
		Assert.Contains("scene 1, time scale 1, banner shown", Run("wait 0.2", "show"));
		Assert.Equal("7", Text("practice_score"));
		Assert.Equal("0", Text("shooting_score"));
	}

	[Fact]
	public void AdRequestsRegisterTheSimulatorAndInTestModeTheDevicesMd5() {
		// With this set, the Android bridge stub answers instead of throwing, so the device id
		// reaches the test-mode request.
		Environment.SetEnvironmentVariable("ANDROID_ID", "device-1");
		try {
			// The MD5 of "device-1" holds the byte 0x0A, which keeps its leading zero.
			string requests = Start("--test-mode");
			Assert.Contains("banner banner-unit requested, test devices: SIMULATOR, D111F50A599B0A9FE3EF9E1C6B68EC88\n", requests);
			Assert.Contains("interstitial interstitial-unit requested, test devices: SIMULATOR, D111F50A599B0A9FE3EF9E1C6B68EC88\n", requests);
		} finally {
			// This is cleared again so later tests run off a device, where the bridge throws.
			Environment.SetEnvironmentVariable("ANDROID_ID", null);
		}
		// Off a device, where the Android bridge throws, ads still load when test mode is off.
		Assert.Contains("banner banner-unit requested, test devices: SIMULATOR, \n", Start());
	}

	[Fact]
	public void BannerHidesDuringARoundAndShowsBackOnTheMenu() {
		Round();
		Assert.Equal(2, Host.scene);
		Assert.False(AdsManager.instance.bannerView.shown);
		Run("click BottleHandling pausepressed", "click BottleHandling home", "wait 0.1");
		Assert.Equal(1, Host.scene);
		Assert.True(AdsManager.instance.bannerView.shown);
		// After two scene loads the manager's object is still live, so Load's sweep kept it.
		Assert.Contains(AdsManager.instance.gameObject, Host.objects);
	}

	[Fact]
	public void MenuStartOnAFreshInstallSeedsTheSettingsAndPlaysMusic() {
		Start();
		Assert.Contains("screen Main Menu", Run("wait 3.1"));
		Assert.True(PlayerPrefs.HasKey("practice_score") && PlayerPrefs.HasKey("shooting_score"));
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.True(Active("sound_on") && !Active("sound_off"));
		Assert.True(Object("Menu").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void ButtonsAndEscapeMoveBetweenThePanels() {
		Start();
		Run("wait 3.1");
		Assert.Contains("sound button", Run("click Menu playPressed"));
		Assert.True(Active("mode") && !Active("menu"));
		Run("click Menu backPressed");
		Assert.True(Active("menu") && !Active("mode"));
		Run("click Menu exitPressed");
		Assert.True(Active("exit") && !Active("menu"));
		Run("click Menu noPressed");
		Assert.True(Active("menu") && !Active("exit"));
		// Escape: from the menu to the quit prompt, from mode select to the menu, elsewhere nothing.
		Run("key Escape");
		Assert.True(Active("exit") && !Active("menu"));
		Run("click Menu noPressed", "click Menu playPressed", "key Escape");
		Assert.True(Active("menu") && !Active("mode"));
		Run("click Menu playPressed", "click Menu level1Pressed", "key Escape");
		Assert.True(Active("loading") && !Active("menu") && !Active("mode") && !Active("exit"));
	}

	[Fact]
	public void YesOnTheQuitPromptEndsTheProgram() {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Console.SetIn(new StringReader("wait 3.1\nclick Menu exitPressed\nclick Menu yesPressed\nshow\n"));
		Program.Main(new string[0]);
		Assert.Contains("screen Main Menu", output.ToString());
		// Quit is set by yesPressed before "show" is read, so the loop ends and no scene line is
		// ever printed.
		Assert.DoesNotContain("scene 1", output.ToString());
	}

	[Fact]
	public void SoundToggleFlipsTheIconsTheMusicAndTheSavedFlag() {
		Start();
		Run("wait 3.1", "click Menu soundPressed");
		Assert.True(Active("sound_off") && !Active("sound_on"));
		Assert.False(Object("Menu").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		// With sound off, a button press plays no click.
		Assert.DoesNotContain("sound button", Run("click Menu playPressed"));
		Assert.Contains("sound button", Run("click Menu soundPressed"));
		Assert.True(Active("sound_on") && !Active("sound_off"));
		Assert.True(Object("Menu").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void RateUsAndMoreGamesOpenTheStoreAddresses() {
		Start();
		Run("wait 3.1");
		Assert.Contains("open https://play.google.com/store/apps/details?id=", Run("click Menu RateusPressed"));
		Assert.Contains("open https://play.google.com/store/apps/developer?id=", Run("click Menu morePressed"));
	}

	[Fact]
	public void LevelButtonsSwitchSceneOnlyOnceTheBarIsFull() {
		Start();
		Run("wait 3.1", "click Menu playPressed", "click Menu level1Pressed", "wait 0.96");
		// 0.96 s after the level press, the bar stands at 0.15.
		Assert.Equal(0.15, Object("loading").GetComponent<Image>().fillAmount, 0.001);
		Run("wait 4.04");
		// Five seconds after the press the menu is still loaded; by 7.5 s the round has replaced
		// it.
		Assert.Equal(1, Host.scene);
		Run("wait 2.5");
		Assert.Equal(2, Host.scene);
		Start();
		Run("wait 3.1", "click Menu playPressed", "click Menu level2Pressed", "wait 7.5");
		// Level 2 loads build index 3, the building scene.
		Assert.Equal(3, Host.scene);
	}
}
