using UnityEngine;
using Xunit;

public class CombatTests {
	static int Ammo(string launcher) { return Game.Get<WeaponLauncher>(launcher).AmmoIn; }

	[Theory]
	[InlineData(0, "Launcher0a", "Launcher0b")]
	[InlineData(2, "Launcher2a", "Launcher2b")]
	[InlineData(1, "GunModel1", null)]
	public void PointerDownFiresTheGunsLaunchersInTurnUntilPointerUp(int gun, string first, string second) {
		var host = Game.Level("touch", gun);
		host.Run("Gun PointerDown");
		host.Run("wait 1");
		host.Run("Gun PointerUp");
		int a = Ammo(first), b = second == null ? a : Ammo(second);
		Assert.InRange(a, 15, 27);
		Assert.InRange(b - a, -1, 1);
		host.Run("wait 1");
		Assert.Equal(a, Ammo(first));
	}

	[Theory]
	[InlineData(0, 100, "Launcher0a")]
	[InlineData(1, 300, "GunModel1")]
	[InlineData(2, 200, "Launcher2a")]
	public void HeatRisesToTheGunsLimitThenCoolsDownWithTheWarning(int gun, float limit, string launcher) {
		var host = Game.Level("touch", gun, "20");
		var shooter = Game.Get<GunShooter>("Gun");
		host.Run("Gun PointerDown");
		string firing = host.Run("wait " + (limit / 20 - 0.2f));
		Assert.InRange(shooter.progress_, limit - 5, limit);
		Assert.DoesNotContain("heat", firing);
		Assert.Contains("drawn: heat", host.Run("wait 0.3"));
		Assert.True(shooter.audio_buzz.isPlaying);
		int ammo = Ammo(launcher);
		string blink = "";
		for (int i = 0; i < 12; i++)
			blink += host.Run("wait 0.1").Split('\n')[0] + ";";
		Assert.Contains("drawn: ;", blink);
		Assert.Contains("drawn: heat;", blink);
		Assert.True(Ammo(launcher) >= ammo);
		host.Run("wait 3");
		Assert.True(shooter.progress_ > 0 && shooter.progress_ < 20);
	}

	[Fact]
	public void ShotEnemiesCountAndTheLevelCompletesWithTheAdThenTheBox() {
		var host = Game.Level("touch", 0);
		host.Run("wait 5.2");
		host.Run("Gun PointerDown");
		host.Run("wait 3.6");
		Assert.Equal(new[] { 2, 2 }, new[] { PlayerPrefs.GetInt("TotalKills"), PlayerPrefs.GetInt("Level") });
		Assert.True(Game.Shown("CompletePanel") && Game.Shown("CompleteBanner") && !Game.Shown("MainPanel"));
		Assert.Contains("log: Ads: interstitial shown", host.Run("wait 1"));
		host.Run("wait 3.2");
		Assert.True(Game.Shown("CompleteBox") && !Game.Shown("CompleteBanner"));
		host.Run("GameController loadNextLevel");
		Assert.Contains("drawn: LEVEL2", host.Run("wait 1"));
		Assert.Equal(new[] { 3, 3 }, new[] { PlayerPrefs.GetInt("WaveNum"), PlayerPrefs.GetInt("KillCount") });
	}

	[Fact]
	public void AtTheKillLimitTheSpawnerPausesAndTheLevelWaitsForTheLastEnemy() {
		var host = Game.Level("touch", 0);
		PlayerPrefs.SetInt("KillCount", 1);
		host.Run("wait 8.2");
		var enemies = GameObject.FindGameObjectsWithTag("Enemy");
		enemies[0].GetComponent<Status>().ApplyDamage(50);
		host.Run("wait 4");
		Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.False(Game.Get<GameController>("GameController").mission_complete);
		enemies[1].GetComponent<Status>().ApplyDamage(50);
		host.Run("wait 0.1");
		Assert.True(Game.Get<GameController>("GameController").mission_complete);
	}

	[Fact]
	public void VrFiresByItselfAtEnemiesAheadAndCountsDownToTheNextLevel() {
		var host = Game.Level("vr", 2);
		host.Run("wait 4.9");
		Assert.Equal(30, Ammo("Launcher2a"));
		string screens = "";
		for (int i = 0; i < 16; i++)
			screens += host.Run("wait 0.5");
		Assert.Contains("Completed | Completed | Restart In  3", screens);
		Assert.Contains("Restart In  2", screens);
		Assert.Contains("Restart In  1", screens);
		Assert.Contains("drawn: LEVEL2 | LEVEL2", host.Run("wait 0.05"));
	}

	[Fact]
	public void EnemiesWearTheHealthDownToGameOverAndEveryThirdFailureShowsAnAd() {
		var host = Game.Level("touch", 0);
		for (int fail = 1; fail <= 3; fail++) {
			Assert.Contains("Hp \"50%\"", host.Run("wait 40"));
			string over = host.Run("wait 5");
			var c = Game.Get<GameController>("GameController");
			Assert.Contains("Hp \"0%\"", over);
			Assert.True(Game.Shown("FailPanel") && !Game.Shown("MainPanel"));
			Assert.False(c.BaseGUn.GetComponent<CapsuleCollider>().enabled || c.BaseGUn.GetComponent<SelfDamageView>().enabled || c.BaseGUn.GetComponent<SmoothMouseLook>().enabled);
			Assert.True(c.nonvr_camera.GetComponent<Navigator>().enabled);
			Assert.Equal(fail == 3, over.Contains("log: Ads: interstitial shown"));
			host.Run("key Escape");
			Assert.False(Game.Shown("PausePanel"));
			host.Run("GameController Restart");
		}
		host.Run("GameController Menu");
		Assert.Equal(0, Engine.loadedLevel);
	}

	[Fact]
	public void VrShowsHealthOnBothEyesAndRestartsSixSecondsAfterGameOver() {
		var host = Game.Level("vr", 0);
		host.Run("wait 5.2");
		host.Run("turn Gun 0 90 0");
		Assert.Contains("HpLeft \"80%\" | HpRight \"80%\"", host.Run("wait 33"));
		string screens = "";
		for (int i = 0; i < 110; i++)
			screens += host.Run("wait 0.25");
		Assert.Contains("GAME OVER | GAME OVER | Restart In  6", screens);
		Assert.Contains("Restart In  1", screens);
		Assert.Contains("drawn: LEVEL1", screens);
		Assert.Equal(0, GameController.fail_time);
	}

	[Fact]
	public void WithAFadeinTheDeathFadesOutLoadsEndAndFadesIn() {
		var host = Game.Level("touch", 0);
		host.Run("wait 0.1");
		var fade = GameObject.Find("GameManager").AddComponent<Fadein>();
		host.Run("GameManager AddScore 5");
		host.Run("GameManager AddScore 3");
		Assert.Equal(8, fade.GetComponent<GameManager>().Score);
		Game.Get<Status>("Gun").ApplyDamage(100);
		Assert.Contains("drawn: texture 0.5", host.Run("wait 0.5"));
		host.Run("wait 3.6");
		Assert.Equal(2, Engine.loadedLevel);
		Assert.InRange(fade.alpha, 0.9f, 1);
		host.Run("wait 1");
		Assert.Equal(0, fade.alpha);

		// Another session: the new level's manager is the only one, with its own player.
		Application.LoadLevel(0);
		host.Run("wait 0.1");
		host.Run("Menu PlayGame");
		host.Run("wait 0.1");
		Assert.Single(Engine.Active(), g => g.GetComponent<GameManager>());
		Assert.True(Game.Get<GameManager>("GameManager").player);
	}
}
