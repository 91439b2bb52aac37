/*
 * Tests a practice round by driving it through the static Game helpers. Round or Start opens the
 * scene. Until and Run commands such as wait, click, key and closead move simulated time forward
 * and press buttons. Text, Active and Object read the resulting UI and objects, and the strings
 * that Run, Miss and Shoot return carry the sounds that were played. Each test starts its own
 * round, so no test depends on the state another leaves behind.
 */
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using static Game;

public class PracticeRoundTests {
	[Fact]
	public void RoundClockCountsDownFromSixtyThenEndsTheRound() {
		// Just after the start the clock already reads 59, because the seconds left are shown
		// truncated: 60 minus a small elapsed time gives 59.x, which prints as 59.
		Round();
		Assert.Equal("59", Text("time"));
		Shoot("bottle");
		// The text reaches 0 before the round ends. Game over comes only once elapsed time passes
		// the total, between 59.9 and 60.1.
		Until(59.9);
		Assert.Equal("0", Text("time"));
		Assert.False(Active("gameover"));
		Until(60.1);
		Assert.True(Active("gameover") && !Active("gameplay"));
		// One bottle was hit, so exactly 1 is saved to practice_score.
		Assert.Equal(1, PlayerPrefs.GetInt("practice_score"));
		Assert.DoesNotContain("hello", Run("wait 1", "closead", "wait 5"));
	}

	[Fact]
	public void TimeTextShowsTheWholeSecondsLeft() {
		Round();
		// total_time is a non-public instance field, so reflection is needed to set it. With 65 s
		// in total at 12.4 s elapsed, 52.6 s remain, which is shown as 52.
		typeof(BottleHandling).GetField("total_time", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Object("BottleHandling").GetComponent<BottleHandling>(), 65);
		Until(12.4);
		Assert.Equal("52", Text("time"));
	}

	[Fact]
	public void SpawnsSpeedUpAndMixInBombsAndClocksFromThirty() {
		Round();
		List<(float time, GameObject thrown)> spawns = new List<(float, GameObject)>();
		// Polls every 0.02 s until 61 spawns are found. A fresh spawn is an active object with no
		// rotation yet, sitting at y = -14.
		while (spawns.Count <= 60) {
			Run("wait 0.02");
			GameObject thrown = Host.objects.FirstOrDefault(o => o.activeSelf && o.transform.eulerAngles.z == 0 && Math.Abs(o.transform.position.y + 14) < 0.01);
			if (thrown != null) {
				// Thrown from below toward the middle.
				Assert.True(thrown.GetComponent<Rigidbody2D>().velocity.x * thrown.transform.position.x < 0 || spawns.Count >= 10);
				spawns.Add((Time.timeSinceLevelLoad, thrown));
			}
		}
		// Spawn n is made at total n; each new interval first waits 1 s.
		double[,] gaps = { { 1, 1.2 }, { 9, 1.2 }, { 10, 1 }, { 14, 1 }, { 15, 1 }, { 16, 0.8 }, { 20, 1 }, { 21, 0.6 }, { 30, 1 }, { 31, 0.5 }, { 45, 1 }, { 46, 0.4 } };
		for (int i = 0; i < gaps.GetLength(0); i++) {
			int n = (int)gaps[i, 0];
			// For example, spawns 15 and 16 must be 1 s and then 0.8 s after their predecessors,
			// within 0.03 s.
			Assert.Equal(gaps[i, 1], spawns[n].time - spawns[n - 1].time, 0.03);
		}
		// Spawn 24 is still a bottle, and bombs and clocks appear from spawn 30 on.
		Assert.Equal(new[] { "bottle", "bomb", "bomb", "clock", "bomb" }, new[] { 24, 30, 36, 40, 60 }.Select(n => spawns[n].thrown.tag));
		// The eleventh bottle thrown is the same object as the first, and spawn 48 reuses spawn
		// 30's object.
		Assert.Same(spawns[0].thrown, spawns.Where(s => s.thrown.tag == "bottle").ElementAt(10).thrown);
		Assert.Same(spawns[30].thrown, spawns[48].thrown);
	}

	[Fact]
	public void EachTapSpendsABulletAndActsOnWhatItHits() {
		Round();
		GameObject bottle = Shoot("bottle").target;
		Assert.True(bottle.GetComponent<Animator>().GetBool("break"));
		Assert.Equal("1", Text("score"));
		// A second tap on the breaking bottle spends a bullet and scores nothing.
		Run("click BottleHandling shootPressed");
		Assert.Equal("1", Text("score"));
		// The hit bottle is still shown 0.46 s after the hit and is hidden by 0.5 s.
		Run("wait 0.46");
		Assert.True(bottle.activeSelf);
		Run("wait 0.04");
		Assert.False(bottle.activeSelf);
		Assert.Contains("sound fire", Miss());
		// Three bullets are spent by now: the hit, the second tap and this miss.
		Assert.False(Active("bullet2"));
		Assert.Equal("1", Text("score"));
		Until(33);
		Assert.False(Shoot("clock").target.activeSelf);
		Run("wait 0.02");
		// Hitting the clock adds 5 s, so the text follows a total of 65.
		Assert.Equal(((int)(65 - Time.timeSinceLevelLoad)).ToString(), Text("time"));
		Miss();
		Miss();
		string empty = Miss();
		// This is the seventh shot (hit, tap, miss, clock, miss, miss), so the magazine of six is
		// empty and no fire sound plays.
		Assert.Contains("sound empty", empty);
		Assert.DoesNotContain("sound fire", empty);
		Run("click BottleHandling reloadPressed");
		(GameObject bomb, string said) = Shoot("bomb");
		// Hitting a bomb ends the round at once, and later taps fire nothing.
		Assert.Contains("sound bomb", said);
		Assert.False(bomb.activeSelf);
		Assert.True(Active("gameover"));
		Assert.DoesNotContain("sound fire", Miss());
	}

	[Fact]
	public void ReloadRefillsAMagazineThatIsNotFull() {
		Round();
		// With a full magazine, reload does nothing.
		Assert.DoesNotContain("sound reload", Run("click BottleHandling reloadPressed"));
		for (int i = 0; i < 6; i++) {
			Miss();
		}
		Assert.True(Active("bulletbg2") && !Active("bulletbg1"));
		Assert.True(Object("reload").GetComponent<AudioSource>().isPlaying);
		// An empty magazine swaps the bullet background, starts the reload prompt sound and lowers
		// the main volume from 0.8 to 0.2.
		Assert.Equal(0.2f, Object("BottleHandling").GetComponent<AudioSource>().volume);
		Assert.Contains("sound reload", Run("click BottleHandling reloadPressed"));
		Assert.True(Enumerable.Range(1, 6).All(i => Active("bullet" + i)));
		Assert.True(Active("bulletbg1") && !Active("bulletbg2"));
		Assert.Equal(0.8f, Object("BottleHandling").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void PauseStopsTimeAndTheReloadPromptUntilResume() {
		Round();
		for (int i = 0; i < 6; i++) {
			Miss();
		}
		Run("wait 2");
		string time = Text("time");
		Run("click BottleHandling pausepressed", "wait 3");
		// The clock text is unchanged after 3 s of pause.
		Assert.Equal(time, Text("time"));
		Assert.True(Active("pause") && !Active("gameplay"));
		Assert.False(Object("reload").GetComponent<AudioSource>().isPlaying);
		Run("click BottleHandling resume", "wait 2");
		Assert.True(Object("reload").GetComponent<AudioSource>().isPlaying);
		Assert.NotEqual(time, Text("time"));
	}

	[Fact]
	public void GameOverOpensTheAdAfterOneSecondAndTheButtonsAfterThreeOfRunningTime() {
		Round();
		Until(60.1);
		Run("wait 1");
		Assert.Same(AdsManager.instance.interstitials[0], InterstitialAd.open);
		// The ad opens 1 s after game over and stops time while it is open.
		Assert.Equal(0, Time.timeScale);
		Run("wait 5", "closead", "wait 1.5");
		// Only running time counts toward the buttons: 1 s before the ad plus 1.5 s after it makes
		// 2.5 s, too few. One more second makes 3.5 s, and the buttons appear.
		Assert.False(Active("gameover_buttons"));
		Assert.False(AdsManager.instance.interstitials[0].IsLoaded());
		Run("wait 1");
		Assert.True(Active("gameover_buttons"));
		Run("click BottleHandling restart", "wait 0.1");
		// The shown interstitial is loaded again only after restart.
		Assert.True(AdsManager.instance.interstitials[0].IsLoaded());
	}

	[Fact]
	public void HomeAddsTheScoreOnceAndRestartStartsAFreshRound() {
		Round();
		Shoot("bottle");
		Until(60.1);
		Run("click BottleHandling home", "wait 0.1");
		Assert.Equal("1", Text("practice_score"));
		Run("click Menu playPressed", "click Menu level1Pressed", "wait 6.7");
		Shoot("bottle");
		Run("click BottleHandling pausepressed", "click BottleHandling restart", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		// Restart from pause sets timeScale back to 1 and clears the score.
		Assert.Equal("0", Text("score"));
		Shoot("bottle");
		Run("click BottleHandling pausepressed", "click BottleHandling home", "wait 0.1");
		// Only the restarted round's single bottle is added, so the total goes from 1 to 2, not to
		// 3.
		Assert.Equal("2", Text("practice_score"));
	}

	[Fact]
	public void ThrownBottlesSpinFallAndRestUntilZThrowsThemAgain() {
		Round();
		Until(1.5);
		Transform bottle = Object("bottle1").transform;
		Rigidbody2D body = bottle.GetComponent<Rigidbody2D>();
		float spin = bottle.eulerAngles.z;
		Run("wait 0.5");
		Assert.True(spin > 0 && bottle.eulerAngles.z > spin);
		Until(5.5);
		Assert.True(bottle.position.y < Camera.main.ViewportToWorldPoint(new Vector3(0, -0.3f, 10)).y);
		// By 5.5 s the bottle lies below the view with gravity off and no velocity.
		Assert.True(body.gravityScale == 0 && body.velocity.x == 0 && body.velocity.y == 0);
		Run("key Z");
		// Z puts the bottle back at viewport height -0.2 and throws it upward with gravity on.
		Assert.Equal(Camera.main.ViewportToWorldPoint(new Vector3(0, -0.2f, 10)).y, bottle.position.y);
		Assert.True(body.gravityScale == 1 && body.velocity.y > 0);
	}

	[Fact]
	public void BuildingsSlideLeftToTheirMarkThenMoveOffScreen() {
		Start();
		Run("wait 3.1", "click Menu playPressed", "click Menu level2Pressed", "wait 6.7");
		Transform building = Object("building").transform;
		Run("click building movingOn true -5", "wait 1");
		Assert.Equal(5, building.position.x, 0.01);
		Run("wait 2.5");
		float stop = building.position.x;
		// The building stops near its mark of -5, allowing up to 0.11 past it, and then stays
		// there.
		Assert.InRange(stop, -5.11f, -4.99f);
		Run("wait 1");
		Assert.Equal(stop, building.position.x);
		Run("click building movingOut true -10", "wait 2");
		Assert.Equal(Camera.main.ViewportToWorldPoint(new Vector3(1.75f, 0, 10)).x, building.position.x);
	}
}
