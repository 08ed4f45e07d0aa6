/*
 * Tests rules that hold across jobs: when ads appear, which score changes are shown and saved, how
 * long a speed-up lasts, and what the shield and the destroyer remove. The tests reach private
 * members by reflection where the rule lives in hidden state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, where a job's own test would miss a fault.
/// </summary>
public class RuleTests : Scenes
{
	[Fact]
	public void AdOnceInEachIntervalNeverOnTheFirstDeath()
	{
		Game();
		Die();
		Assert.False(Printed("ad shown"));
		Die();
		Die();
		Assert.Single(Engine.log, "ad shown");
		// Each death reloads, also after an ad, when the next round begins.
		Die();
		// One load comes from entering the game and four from the deaths.
		Assert.Equal(5, Engine.log.Count(l => l == "scene Game loaded"));
		// The loop refills the list 100 times without reseeding, so many random orders are
		// checked: each must be a permutation of 1, 2, 3 that does not start with 3.
		var fill = typeof(CollisionDetection).GetMethod("fillNumbersList", BindingFlags.NonPublic | BindingFlags.Instance);
		for (int i = 0; i < 100; i++)
		{
			fill.Invoke(Find<CollisionDetection>(), null);
			var numbers = (List<int>)typeof(CollisionDetection).GetField("randomNumbers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			Assert.NotEqual(3, numbers[0]);
			Assert.Equal(new[] { 1, 2, 3 }, numbers.OrderBy(n => n));
		}
	}

	[Fact]
	public void SmallScoreChangesAreNotShown()
	{
		Game();
		Score.addPoints(1);
		Assert.Equal("1", Score.scoreCanvas.text);
		// A change of 1 updates the score but leaves the change text empty.
		Assert.Equal("", Score.scoreChangeCanvas.text);
	}

	[Fact]
	public void BestSavedOnlyWhenStrictlyHigherAndNoFireworkFromZero()
	{
		Game();
		Score.addPoints(1);
		// Reaching 1 from a best of 0 starts no firework.
		Assert.False(Score.highscoreEffect.isPlaying);
		// Not saved, so a save after an equal score shows.
		PlayerPrefs.SetInt("highscore", 1);
		Press(System.ConsoleKey.R);
		// The restart destroys the old spawner, so it is looked up again.
		spawner = Find<SpawnScript>();
		Clear();
		Score.addPoints(1);
		Die();
		PlayerPrefs.Load(prefs);
		// The file still holds 0, so the equal score wrote nothing.
		Assert.Equal(0, PlayerPrefs.GetInt("highscore"));
	}

	[Fact]
	public void SpeedUpEndsAfterTenSecondsAndIsNotExtended()
	{
		Game();
		Clear();
		Touch(spawner.redBalloon);
		Seconds(5);
		Touch(spawner.redBalloon);
		Seconds(5);
		// Ten seconds after the first balloon, every value is back at its normal level, so the
		// second balloon did not extend the speed-up.
		AssertSpeed(4, 11, 0.528f, 1, "0", 14);
	}

	[Fact]
	public void ShieldDestroysOneObstacleWhichStillScores()
	{
		Game();
		Touch(spawner.blueBalloon);
		var obstacle = GameObject.FindWithTag("Obstacle");
		obstacle.transform.position = Player.transform.position + new Vector3(0.8f, 0, 0);
		Frames(2);
		Assert.True(Printed("sound explosion") && Printed("Lightning plays lightningfadeout"));
		Assert.False(obstacle);
		// The destroyed obstacle still counts its point.
		Assert.Equal(1, Score.score);
		Touch(spawner.obj[0]);
		// The shield is used up, so the next obstacle crashes.
		Assert.True(Printed("sound crash"));
	}

	[Fact]
	public void DestroyerRemovesTheParentOfAPiece()
	{
		Game();
		var group = new GameObject("Group");
		var piece = new GameObject("Piece");
		piece.AddComponent<Collider2D>();
		piece.transform.parent = group.transform;
		group.transform.position = GameObject.Find("Destroyer").transform.position;
		Frames(2);
		// Touching only the child's collider removes the whole parent.
		Assert.False(group);
	}
}
