/*
 * Tests each job a player can start, one test per job. The Scenes base rebuilds the program before
 * every test and advances it in whole frames. Each test starts in the menu, presses keys or places
 * prefabs at the player, and then checks what resulted through Engine.log lines, component fields
 * and PlayerPrefs. Game() enters the Game scene and stores its SpawnScript in the shared spawner
 * field, so spawner-based helpers need Game() first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.SceneUtils;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test for each job of the program, as a player starts it.
/// </summary>
public class JobTests : Scenes
{
	[Fact]
	public void RunJumpAndScore()
	{
		Game();
		var obstacle = GameObject.FindWithTag("Obstacle");
		// The expected height depends on which obstacle prefab the seeded spawner picked, so it is
		// looked up by its clone name.
		var heights = new Dictionary<string, float> { ["HorizontalObstacle(Clone)"] = -2.28f, ["HorizontalObstacleLong(Clone)"] = -2.37f, ["FlyingObstacle(Clone)"] = 1, ["Crate(Clone)"] = -1.5f };
		Assert.Equal(heights[obstacle.name], obstacle.transform.position.y, 3);
		// Seconds(0.5f) runs 31 frames, so the speed, the camera and the scroll below have
		// settled.
		Seconds(0.5f);
		Assert.Equal(11, Body.velocity.x);
		Assert.Equal(Player.transform.position.x + 6, Find<Camera>().transform.position.x, 3);
		// Ground and clouds scroll at fixed rates, so each offset is Time.time times its rate; at
		// Time.time 1 they would be 0.528 and 0.1.
		Assert.Equal((Time.time * 0.528f, Time.time * 0.1f), (Offset("Ground"), Offset("Clouds")));
		// Passed, out of the player's way.
		obstacle.transform.position = new Vector3(Player.transform.position.x - 1, 1, 0);
		Frames(1);
		// Moving the obstacle behind the player scores it within a single frame.
		Assert.Equal("1", Score.scoreCanvas.text);
		Seconds(1);
		// After 61 more frames the obstacle no longer exists, which Unity's object test reports as
		// false.
		Assert.False(obstacle);
		// The first jump sets the upward velocity to 14, compared to one decimal place.
		Assert.Equal(14, Jump(), 1);
		// No second jump in the air.
		Assert.True(Jump() < 14);
	}

	[Fact]
	public void BlueBalloonGivesShieldOrTenPoints()
	{
		Game();
		// Seed First makes the balloon's coin flip grant the shield; Second gives the points
		// instead.
		var balloon = Touch(spawner.blueBalloon, First);
		Assert.True(Printed("sound balloonPop") && Printed("Lightning plays lightninganimation"));
		Frames(1);
		Assert.False(balloon);
		Touch(spawner.blueBalloon, Second);
		Assert.Equal(10, Score.score);
		Assert.Equal("+10", Score.scoreChangeCanvas.text);
	}

	[Fact]
	public void RedBalloonSpeedsUpOrCostsTenPoints()
	{
		Game();
		// The score stays at 0 while the change text shows -10.
		Touch(spawner.redBalloon, Second);
		Assert.Equal(0, Score.score);
		Assert.Equal("-10", Score.scoreChangeCanvas.text);
		Touch(spawner.redBalloon, First);
		Frames(1);
		// The speed-up raises gravity from 4 to 8, the run speed from 11 to 14 and the ground
		// scroll from 0.528 to 0.675.
		AssertSpeed(8, 14, 0.675f, 1.2f, "9", 20);
	}

	[Fact]
	public void ObstacleEndsTheRun()
	{
		Game();
		Score.addPoints(3);
		Touch(spawner.obj[0]);
		Frames(1);
		Assert.True(Printed("sound crash") && Printed("DeathEffect(Clone) plays particles"));
		// The death saves the run's 3 points as the best score.
		Assert.Equal(3, PlayerPrefs.GetInt("highscore"));
		Assert.Equal(0, Body.velocity.x);
		Assert.False(Player.GetComponent<Renderer>().enabled);
		float ground = Offset("Ground"), clouds = Offset("Clouds");
		Seconds(0.4f);
		// For 0.4 seconds after the crash the textures stop scrolling, and the scene has not yet
		// reloaded.
		Assert.Equal((ground, clouds), (Offset("Ground"), Offset("Clouds")));
		Assert.Equal(1, Engine.log.Count(l => l == "scene Game loaded"));
		Seconds(0.1f);
		// The restart comes between 0.4 and 0.5 seconds after death, adding the second load.
		Assert.Equal(2, Engine.log.Count(l => l == "scene Game loaded"));
	}

	[Fact]
	public void BestScoreShownSavedAndCelebrated()
	{
		PlayerPrefs.SetInt("highscore", 2);
		Game();
		// Stopping the spawner keeps obstacles from ending the run during the 1.5-second wait.
		Clear();
		Assert.Equal("Best: 2", Score.highScoreCanvas.text);
		Score.addPoints(2);
		// The firework starts once the score reaches the stored best of 2.
		Assert.True(Score.highscoreEffect.isPlaying);
		Seconds(1.5f);
		Assert.False(Score.highscoreEffect.isPlaying);
		Score.addPoints(1);
		// A later new best does not start the firework a second time in the same run.
		Assert.False(Score.highscoreEffect.isPlaying);
		Die();
		// Reading the prefs again from the same file shows the death stored 3 there.
		PlayerPrefs.Load(prefs);
		Assert.Equal(3, PlayerPrefs.GetInt("highscore"));
		Press(ConsoleKey.Escape);
		Press(ConsoleKey.H);
		Assert.Equal("Best: 3", Score.highScoreCanvas.text);
	}

	[Fact]
	public void MenuMakesItsUiAndLeadsOn()
	{
		Assert.True(GameObject.Find("MenuUI(Clone)"));
		Press(ConsoleKey.P);
		Assert.Equal("Game", Scene);
		Press(ConsoleKey.Escape);
		Press(ConsoleKey.H);
		Assert.Equal("Highscore", Scene);
		Press(ConsoleKey.Escape);
		Press(ConsoleKey.Q);
		Assert.True(Printed("quit"));
		// Emptying the log means the next assertion only passes if Escape in the menu itself
		// quits.
		Engine.log.Clear();
		Press(ConsoleKey.Escape);
		Assert.True(Printed("quit"));
	}

	[Fact]
	public void PanelsShowAndHide()
	{
		var panels = Find<ShowPanels>();
		Press(ConsoleKey.O);
		Assert.True(panels.optionsPanel.activeSelf && panels.optionsTint.activeSelf);
		Press(ConsoleKey.C);
		Assert.False(panels.optionsPanel.activeSelf || panels.optionsTint.activeSelf);
		Press(ConsoleKey.N);
		Assert.False(panels.menuPanel.activeSelf);
		Press(ConsoleKey.M);
		Assert.True(panels.menuPanel.activeSelf);
		Press(ConsoleKey.A);
		Assert.True(panels.pausePanel.activeSelf);
		Press(ConsoleKey.B);
		Assert.False(panels.pausePanel.activeSelf);
	}

	[Fact]
	public void SlidersSetTheMixer()
	{
		Press(ConsoleKey.DownArrow);
		Press(ConsoleKey.LeftArrow);
		Assert.True(Printed("mixer musicVol = -10") && Printed("mixer sfxVol = -10"));
	}

	[Fact]
	public void LeavingAScene()
	{
		Press(ConsoleKey.A);
		Press(ConsoleKey.L);
		// Among pause and scene lines, the pause panel is hidden just before the menu loads.
		Assert.Equal(new[] { "PausePanel hidden", "scene Menu loaded" }, Engine.log.Where(l => l.StartsWith("PausePanel") || l.StartsWith("scene")).TakeLast(2));
		Press(ConsoleKey.U);
		Assert.True(Printed("open https://example.com/"));
		Press(ConsoleKey.P);
		Press(ConsoleKey.R);
		// R reloads Game, so it has been loaded twice.
		Assert.Equal(2, Engine.log.Count(l => l == "scene Game loaded"));
		Press(ConsoleKey.Escape);
		Assert.Equal("Menu", Scene);
	}

	[Fact]
	public void CameraSwitchTakesTurnsAndWraps()
	{
		var cameraSwitch = Find<CameraSwitch>();
		Assert.Equal("FreeLookCam", cameraSwitch.text.text);
		Press(ConsoleKey.S);
		Assert.Equal("SideCam", cameraSwitch.text.text);
		Assert.Equal(new[] { false, true, false }, cameraSwitch.objects.Select(o => o.activeSelf));
		Press(ConsoleKey.S);
		// Three presses cycle through all three cameras back to the first.
		Press(ConsoleKey.S);
		Assert.Equal("FreeLookCam", cameraSwitch.text.text);
		Assert.Equal(new[] { true, false, false }, cameraSwitch.objects.Select(o => o.activeSelf));
	}

	[Fact]
	public void FrameRateShownAndSetAfterOneSecond()
	{
		Assert.Matches(@"^label \d+\.\d ms \(\d+ fps\)$", Engine.log.First(l => l.StartsWith("label")));
		Assert.Equal(-1, Application.targetFrameRate);
		Seconds(1);
		// The target frame rate is set only after a second, with vSync turned off.
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(0, QualitySettings.vSyncCount);
	}

	[Fact]
	public void ManagersStayAndEachLoadHasAnEventSystem()
	{
		var managers = GameObject.Find("Managers");
		var eventSystem = Find<EventSystem>();
		Assert.True(eventSystem);
		Press(ConsoleKey.P);
		Assert.Same(managers, GameObject.Find("Managers"));
		// Loading a scene destroys the old EventSystem but keeps the Managers object.
		Assert.False(eventSystem);
		Assert.True(Find<EventSystem>());
	}

	class Receiver : MonoBehaviour
	{
		/// <summary>
		/// Records the transform passed to SetTarget, so the test can check what the placer sent.
		/// </summary>
		public Transform target;
		void SetTarget(Transform t) => target = t;
	}

	[Fact]
	public void ClickPlacesTheTarget()
	{
		var place = Find<PlaceTargetWithMouse>();
		var receiver = new GameObject("Receiver").AddComponent<Receiver>();
		place.setTargetOn = receiver.gameObject;
		Press(ConsoleKey.Enter);
		// Enter stands for a click, after which the placer sits at (0, 0, -2).
		Assert.Equal((0f, 0f, -2f), (place.transform.position.x, place.transform.position.y, place.transform.position.z));
		Assert.Same(place.transform, receiver.target);
	}

	[Fact]
	public void MenuBackgroundScrollsWithTime()
	{
		Seconds(1);
		// The menu background scrolls at 0.1 per second, checked to four decimal places.
		Assert.Equal(Time.time * 0.1f, Offset("Background"), 4);
	}
}
