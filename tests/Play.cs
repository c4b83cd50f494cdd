using System;
using System.IO;
using EndlessRunner.Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Launches the host on a fresh record file and plays typed commands, as a player does.</summary>
public abstract class Play : IDisposable
{
	protected readonly StringWriter output = new StringWriter();
	readonly StringWriter errors = new StringWriter();
	readonly string prefs = Path.GetTempFileName();
	protected Game game;

	protected Play()
	{
		File.Delete(prefs);
		Console.SetError(errors);
		UnityEngine.Random.InitState(7);
	}

	protected void Launch(bool pc = false, int width = 1280, int height = 720) { game = new Game(pc, prefs, output, width, height); }

	/// <summary>Plays each line; false once the game has quit.</summary>
	protected bool Do(params string[] lines)
	{
		foreach (string line in lines)
			if (!game.Run(line)) return false;
		return true;
	}

	protected static GameObject Obj(string name) => Game.Find(name, false);
	protected static T Get<T>(string name) => Obj(name).GetComponent<T>();
	protected static bool Shown(string name) => Game.Find(name) != null;
	protected static string Text(string name) => Get<Text>(name).text;
	protected static Transform Car => Obj("Player_Car").transform;

	/// <summary>An object's place on the screen, as `show` tells it.</summary>
	protected static Vector2 OnScreen(GameObject go) => RectTransformUtility.WorldToScreenPoint(Camera.main, go.transform.position);

	/// <summary>A tap on an object's place on the screen.</summary>
	protected static string TouchOn(GameObject go)
	{
		Vector2 p = OnScreen(go);
		return FormattableString.Invariant($"touch {p.x} {p.y}");
	}

	/// <summary>Tilts the phone until the car stands in the lane at x.</summary>
	protected void SteerTo(float x)
	{
		Do(x > Car.position.x ? "tilt 0.5" : "tilt -0.5");
		for (int i = 0; i < 200 && Mathf.Abs(Car.position.x - x) > 0.2f; i++) Do("wait 0.0167");
		Do("tilt 0");
	}

	/// <summary>Drives on until the run has ended.</summary>
	protected void Crash()
	{
		for (int i = 0; i < 40 && !EndlessRunner.Constant.FLAG_DEATH; i++) Do("wait 0.5");
	}

	/// <summary>A script's exception is logged and play goes on, as in the engine; it still fails the test.</summary>
	public void Dispose()
	{
		File.Delete(prefs);
		Assert.Equal("", errors.ToString());
	}
}
