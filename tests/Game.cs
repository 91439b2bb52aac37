using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as `dotnet run` does and types commands into it, reading what it prints.
static class Game {
	static StringWriter output;

	public static string Start(params string[] args) {
		output = new StringWriter();
		Console.SetOut(output);
		Program.Start(args);
		return output.ToString();
	}
	public static string Run(params string[] commands) {
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands) {
			Program.Command(command);
		}
		return output.ToString().Substring(from);
	}
	// From the start through the menu's level 1 until the practice round has begun.
	public static void Round() {
		Start();
		Run("wait 3.1", "click Menu playPressed", "click Menu level1Pressed", "wait 6.7");
	}
	public static void Until(double levelTime) {
		Run(FormattableString.Invariant($"wait {levelTime - Time.timeSinceLevelLoad}"));
	}
	public static GameObject Object(string name) {
		return Host.objects.First(o => o.name == name);
	}
	public static bool Active(string name) {
		return Host.objects.Any(o => o.activeSelf && o.name == name);
	}
	public static string Text(string name) {
		return Object(name).GetComponent<Text>().text;
	}
	public static string Miss() {
		return Run("mouse 0 479", "click BottleHandling shootPressed");
	}
	// Waits for a thrown, unbroken object of that tag on screen that no other covers, and shoots it.
	public static (GameObject target, string said) Shoot(string tag) {
		for (int tries = 0; tries < 100; tries++, Run("wait 0.1")) {
			GameObject target = Host.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag && o.GetComponent<Rigidbody2D>().gravityScale > 0
				&& o.transform.position.y > -9 && o.GetComponent<Animator>()?.GetBool("break") != true);
			if (target != null && Physics2D.Raycast(target.transform.position, Vector2.zero).collider.gameObject == target) {
				Vector3 screen = Camera.main.WorldToScreenPoint(target.transform.position);
				return (target, Run(FormattableString.Invariant($"mouse {screen.x} {screen.y}"), "click BottleHandling shootPressed"));
			}
		}
		throw new InvalidOperationException("no " + tag + " to shoot");
	}
}
