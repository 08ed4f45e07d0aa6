using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
	public RuleTests()
	{
		Engine.Reset();
		PlayerPrefs.Load(Path.GetTempFileName());
	}

	static ScoreManager Score()
	{
		var go = new GameObject("ScoreManager");
		var score = go.AddComponent<ScoreManager>();
		score.scoreCanvas = go.AddComponent<Text>();
		score.highScoreCanvas = new GameObject("Best").AddComponent<Text>();
		score.scoreChangeCanvas = new GameObject("ScoreChange").AddComponent<Text>();
		score.scoreChangeCanvas.gameObject.AddComponent<Animation>();
		score.highscoreEffect = new GameObject("Firework").AddComponent<ParticleSystem>();
		Engine.Frame();
		return score;
	}

	[Fact]
	public void ScoreNeverBelowZeroAndChangesShown()
	{
		var score = Score();
		score.addPoints(10);
		Assert.Equal("+10", score.scoreChangeCanvas.text);
		score.addPoints(1);
		Assert.Equal("+10", score.scoreChangeCanvas.text);
		score.addPoints(-15);
		Assert.Equal(0, score.score);
		Assert.Equal("0", score.scoreCanvas.text);
		Assert.Equal("-15", score.scoreChangeCanvas.text);
	}
}
