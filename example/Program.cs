// The start: plays Unity's part for this game. It registers the game's four scenes by build index,
// loads scene 0, then reads typed commands, one a line, until quit, the end of input or
// Application.Quit (README.md lists them).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Host.quit is tested before each read, so once a command calls Application.Quit no further line
/// is read. A line that trims to "quit" also ends the loop.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		Start(args);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Command(line);
		}
	}

	public static void Start(string[] args) {
		// Host.Reset clears the objects, scenes, saved settings, input and time, but not the ad
		// stub's static open ad, which is cleared next so a restart cannot close an ad left open
		// by the previous run.
		Host.Reset();
		InterstitialAd.open = null;
		// Host.Load runs the builder for an index on every load of it, and each lambda captures
		// args, so --test-mode anywhere in the arguments reaches each rebuilt AdsManager.
		Host.scenes[0] = () => {
			AddCamera();
			AdsManager ads = new GameObject("AdsManager").AddComponent<AdsManager>();
			ads.Banner_Id = "banner-unit";
			ads.Interstitial_Ids = new[] { "interstitial-unit" };
			ads.test_mode = args.Contains("--test-mode");
		};
		Host.scenes[1] = () => {
			AddCamera();
			GameObject menuObject = new GameObject("Menu");
			menuObject.AddComponent<AudioSource>();
			Menu menu = menuObject.AddComponent<Menu>();
			// Only the main panel starts active; the mode, loading and exit panels and both sound
			// icons start hidden until the menu switches them on.
			menu.menu = new GameObject("menu");
			menu.mode = Hidden("mode");
			menu.loading = Hidden("loading");
			menu.exit = Hidden("exit");
			menu.sound_on = Hidden("sound_on");
			menu.sound_off = Hidden("sound_off");
			menu.practice_Score = Label("practice_score");
			menu.shooting_Score = Label("shooting_score");
			menu.loading_image = menu.loading.AddComponent<Image>();
			// The Image stub starts full, so the loading bar is emptied here for its fill to grow
			// from 0.
			menu.loading_image.fillAmount = 0;
			menu.button_sound = new AudioClip { name = "button" };
			menu.googleAnalytics = menuObject.AddComponent<GoogleAnalyticsV3>();
		};
		Host.scenes[2] = () => {
			AddCamera();
			GameObject game = new GameObject("BottleHandling");
			game.AddComponent<AudioSource>();
			BottleHandling round = game.AddComponent<BottleHandling>();
			round.gameplay_panel = Hidden("gameplay");
			round.gamepause_panel = Hidden("pause");
			round.gameover_panel = Hidden("gameover");
			round.gameover_buttons = Hidden("gameover_buttons");
			round.bullets = Enumerable.Range(1, 6).Select(i => new GameObject("bullet" + i)).ToArray();
			round.bulletbg1 = new GameObject("bulletbg1");
			round.bulletbg2 = Hidden("bulletbg2");
			round.bottles = Pool("bottle", 10);
			round.bombs = Pool("bomb", 3);
			round.clock = Pool("clock", 3);
			round.reload_audio = new GameObject("reload").AddComponent<AudioSource>();
			round.bomb_sound = new AudioClip { name = "bomb" };
			round.firesound = new AudioClip { name = "fire" };
			round.reloadsound = new AudioClip { name = "reload" };
			round.emptysound = new AudioClip { name = "empty" };
			round.time = Label("time");
			round.score_text = Label("score");
			round.score_text.text = "0";
			round.googleAnalytics = game.AddComponent<GoogleAnalyticsV3>();
		};
		Host.scenes[3] = () => {
			AddCamera();
			// With the camera at x 0 and a half-height of 10, the view is 2 * 10 * 800 / 480 ≈
			// 33.3 units wide, so x 10 lands at screen x (10 / 33.3 + 0.5) * 800 = 640.
			new GameObject("building").AddComponent<MoveBuilding>().transform.position = new Vector3(10, 0, 0);
		};
		Host.Load(0);
	}

	// The screen is 800 by 480 pixels and 20 units high, so a thrown bottle peaks inside it.
	static void AddCamera() {
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>().orthographicSize = 10;
		camera.transform.position = new Vector3(0, 0, -10);
	}

	/// <summary>
	/// The object is deactivated right after it is made, so behaviours added to it later get no
	/// Awake until the game activates it.
	/// </summary>
	static GameObject Hidden(string name) {
		GameObject hidden = new GameObject(name);
		hidden.SetActive(false);
		return hidden;
	}

	static Text Label(string name) {
		return new GameObject(name).AddComponent<Text>();
	}

	/// <summary>
	/// Builds count hidden objects named after the tag plus a number and tagged with it, e.g.
	/// Pool("bomb", 3) gives bomb1 to bomb3. Each gets a body and a 1 by 1 collider, and only
	/// bottles get an Animator, whose "break" flag Show prints as broken.
	/// </summary>
	static GameObject[] Pool(string tag, int count) {
		return Enumerable.Range(1, count).Select(i => {
			GameObject thrown = Hidden(tag + i);
			thrown.tag = tag;
			thrown.AddComponent<Rigidbody2D>();
			thrown.AddComponent<Collider2D>();
			if (tag == "bottle") {
				thrown.AddComponent<Animator>();
			}
			thrown.AddComponent<Bottle>();
			return thrown;
		}).ToArray();
	}

	public static void Command(string line) {
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		try {
			switch (words[0]) {
			case "wait":
				// Seconds become whole 0.02 s frames, e.g. "wait 3.1" runs 155. Frames are counted
				// unscaled, so at time scale 0 they pass without moving game time, and a quit
				// stops the rest of the wait.
				for (long frames = (long)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / 0.02); frames > 0 && !Host.quit; frames--) {
					Host.Frame();
				}
				break;
			case "key":
				// Frame clears the key at its end, so GetKeyDown sees it only during that one
				// frame's updates.
				Input.key = Enum.Parse<KeyCode>(words[1]);
				Host.Frame();
				break;
			case "mouse":
				// This only moves the pointer; no frame runs until the next wait, key or click.
				Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
				break;
			case "click":
				Click(words[1], words[2], words.Skip(3).ToArray());
				break;
			case "closead":
				InterstitialAd.open?.Close();
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
			Console.WriteLine("bad command: " + line);
		}
	}

	// A UI button press: the public method on the named object's component, then the frame's end.
	static void Click(string objectName, string methodName, string[] args) {
		GameObject target = GameObject.Find(objectName);
		// Find sees active objects only, and the first component with a public method of that name
		// takes the click.
		Component owner = target?.components.FirstOrDefault(c => c.GetType().GetMethod(methodName) != null);
		if (owner == null) {
			Console.WriteLine("nothing to click: " + objectName + " " + methodName);
			return;
		}
		MethodInfo method = owner.GetType().GetMethod(methodName);
		// Extra words are converted to the parameter types in order; if there are fewer words than
		// parameters, the command reports as bad.
		object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		method.Invoke(owner, values);
		// Only the end of a frame runs, with no updates, so a scene load the button asks for
		// happens at once.
		Host.EndFrame();
	}

	static void Show() {
		Console.WriteLine("scene " + Host.scene + ", time scale " + Time.timeScale + ", banner " + (AdsManager.instance.bannerView?.shown == true ? "shown" : "hidden"));
		// Active objects are listed in creation order. Bodies and the building add their screen
		// position, e.g. world 0 0 prints "at 400 240".
		foreach (GameObject o in Host.objects.Where(o => o.activeSelf)) {
			string line = "  " + o.name;
			if (o.GetComponent<Text>() != null) {
				line += " \"" + o.GetComponent<Text>().text + "\"";
			}
			if (o.GetComponent<Image>() != null) {
				line += " fill " + o.GetComponent<Image>().fillAmount.ToString("0.000", CultureInfo.InvariantCulture);
			}
			if (o.GetComponent<Rigidbody2D>() != null || o.GetComponent<MoveBuilding>() != null) {
				Vector3 screen = Camera.main.WorldToScreenPoint(o.transform.position);
				line += " at " + Math.Round(screen.x) + " " + Math.Round(screen.y);
			}
			if (o.GetComponent<Animator>() != null && o.GetComponent<Animator>().GetBool("break")) {
				line += " broken";
			}
			if (o.GetComponent<AudioSource>() != null && o.GetComponent<AudioSource>().isPlaying) {
				line += " playing";
			}
			Console.WriteLine(line);
		}
	}
}
