using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program anew for each test, with the scenes of example/, and drives it frame by frame.
/// </summary>
public abstract class Scenes
{
	// Seeds whose first Random.Range(0, 2) gives the first branch, or the second.
	protected const int First = 1, Second = 0;
	protected readonly string prefs = Path.GetTempFileName();
	protected SpawnScript spawner;

	protected Scenes()
	{
		Engine.Reset();
		PlayerPrefs.Load(prefs);
		Random.InitState(1);
		typeof(CollisionDetection).GetField("randomNumbers", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Program.Setup();
		Frames(2);
	}

	protected static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Engine.Frame();
	}

	protected static void Seconds(float s) => Frames((int)(s * 60) + 1);

	// A key, then the frames that it and a scene it loads take.
	protected static void Press(ConsoleKey key)
	{
		Program.Press(key);
		Frames(2);
	}

	protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
	protected static string Scene => SceneManager.GetSceneAt(0).name;
	protected static bool Printed(string line) => Engine.log.Contains(line);
	protected static GameObject Player => GameObject.Find("Player");
	protected static Rigidbody2D Body => Player.GetComponent<Rigidbody2D>();
	protected static ScoreManager Score => Find<ScoreManager>();
	protected static float Offset(string name) => GameObject.Find(name).GetComponent<Renderer>().material.mainTextureOffset.x;

	protected void Game()
	{
		Press(ConsoleKey.P);
		spawner = Find<SpawnScript>();
	}

	// Stops the spawner and hides what it spawned, for tests that run longer.
	protected void Clear()
	{
		spawner.gameObject.SetActive(false);
		for (GameObject o; (o = GameObject.FindWithTag("Obstacle")) != null;)
			o.SetActive(false);
	}

	// A copy of a prefab where the player is, touched in the next frame.
	protected static GameObject Touch(GameObject prefab, int seed = First)
	{
		var copy = Object.Instantiate(prefab, Player.transform.position, Quaternion.identity);
		Random.InitState(seed);
		Engine.Frame();
		return copy;
	}

	protected static float Jump()
	{
		Program.Press(ConsoleKey.Spacebar);
		Engine.Frame();
		return Body.velocity.y;
	}

	// What the red balloon's speed-up sets, and the jump that follows.
	protected static void AssertSpeed(float gravity, float speed, float scroll, float pitch, string countdown, float jump)
	{
		Assert.Equal(gravity, Body.gravityScale);
		Assert.Equal(speed, Body.velocity.x);
		Assert.Equal(scroll, GameObject.Find("Ground").GetComponent<Scroll>().speed);
		Assert.Equal(pitch, Player.GetComponent<AudioSource>().pitch);
		Assert.Equal(countdown, Find<CollisionDetection>().countdown.text);
		Assert.Equal(jump, Jump(), 1);
	}

	protected void Die()
	{
		Touch(spawner.obj[0]);
		Seconds(0.5f);
		Frames(1);
		spawner = Find<SpawnScript>();
	}
}
