/*
 * Drives level 1 through the test host after picking a control and gun in the menu. It then checks
 * the GameController's panels, cameras and day or night textures, the spawner's waves, pausing
 * with Escape, scene cycling, reset values and the radar and tracker turns. Each test starts from
 * Game.Level, which resets MainGUI and GameController statics before the host opens the menu.
 * Timing rests on host wait steps: the LEVEL1 title is still up at 4.8 seconds, and by 5.2 seconds
 * play has started and the first enemy exists.
 */
using UnityEngine;
using Xunit;

public class LevelTests {
	/// <summary>
	/// Tells scenes apart by the main texture name on the renderer's material, such as "day0" or
	/// "night3".
	/// </summary>
	static string Texture(GameObject g) { return g.GetComponent<Renderer>().material.mainTexture.name; }

	/// <summary>
	/// After control and gun, each row gives the expected states of the non-VR panel, the VR camera
	/// and the shoot button, whether the VRCamera script is enabled, and the non-VR camera's local
	/// height.
	/// </summary>
	[Theory]
	[InlineData("touch", 0, true, false, true, false, 2.54f)]
	[InlineData("gyro", 1, true, false, true, true, 1.71f)]
	[InlineData("vr", 2, false, true, false, true, 0f)]
	[InlineData("none", 2, true, true, true, true, 0f)]
	public void LevelStartsWithTheControlsThenTheTitleThenTheWave(string control, int gun, bool nonvr, bool vr, bool shootButton, bool vrScript, float cameraY) {
		var host = Game.Level(control, gun);
		string title = host.Run("wait 4.8");
		var c = Game.Get<GameController>("GameController");
		// The non-VR camera is expected on whenever the VR camera is off, and also for "none",
		// where both are on.
		Assert.Equal(new[] { nonvr, vr, !vr || control == "none", shootButton }, new[] { c.nonvr_panel.active, c.vr_camera.active, c.nonvr_camera.active, c.shootButton.active });
		Assert.Equal(vrScript, (c.BaseGUn.GetComponent("VRCamera") as MonoBehaviour).enabled);
		Assert.Equal(cameraY, c.nonvr_camera.transform.localPosition.y);
		Assert.True(c.day_obj.active && !c.night_obj.active);
		Assert.Equal("day0", Texture(c.day_obj));
		Assert.Contains("drawn: LEVEL1", title);
		Assert.False(c.main_panel.active || c.cross.active || c.cross_nonvr.active || c.shoot_btn.active);

		// Together with the earlier wait this is 5.2 seconds: the title is gone, a kill limit of 2
		// is logged, the play UI is shown and the wave number is 2.
		string started = host.Run("wait 0.4");
		Assert.DoesNotContain("LEVEL1", started);
		Assert.Contains("log: kill_count_limit 2", started);
		Assert.True(c.main_panel.active && c.cross.active && c.cross_nonvr.active && c.shoot_btn.active);
		Assert.Equal(2, Game.Get<WaveManager>("Spawner").WaveNum);
	}

	[Fact]
	public void LaterLevelsAreAboutFortyPercentNightWithTheStoredScene() {
		var host = Game.Level("touch", 0);
		// Set after the level has started, so it only affects the restarts below.
		PlayerPrefs.SetInt("scene_num", 3);
		int nights = 0;
		// Forty restarts with a random day or night pick; the wide 3 to 32 range tolerates chance
		// around the roughly 16 nights expected.
		for (int i = 0; i < 40; i++) {
			host.Run("GameController Restart");
			host.Run("wait 0.05");
			// Looked up again after each restart instead of reusing the one from before.
			var c = Game.Get<GameController>("GameController");
			bool night = c.night_Vision;
			nights += night ? 1 : 0;
			// Night means the night object on, the day object and sun light off, and Nightvision
			// enabled; the texture number follows the stored scene_num of 3.
			Assert.Equal(night, c.night_obj.active && !c.day_obj.active && !c.sun_light.active);
			Assert.Equal(night, (c.nonvr_camera.GetComponent("Nightvision") as MonoBehaviour).enabled);
			Assert.Equal(night ? "night3" : "day3", Texture(night ? c.night_obj : c.day_obj));
		}
		Assert.InRange(nights, 3, 32);
	}

	[Fact]
	public void SpawnerKeepsTheWaveAliveAndPausesAndResumesOnItsMessages() {
		var host = Game.Level("touch", 0);
		// No enemy exists at 4.9 seconds, and exactly one does by 5.2.
		host.Run("wait 4.9");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		host.Run("wait 0.3");
		Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
		// Nine seconds later the wave holds two enemies, matching GameManager's wave 2 and enemy
		// count 2.
		host.Run("wait 9");
		var enemies = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.Equal(2, enemies.Length);
		var manager = Game.Get<GameManager>("GameManager");
		Assert.Equal(new[] { 2, 2 }, new[] { manager.Wave, manager.EnemysCount });
		// While paused, the enemy removed by 50 damage is not replaced within four seconds;
		// resuming brings the count back to two at once.
		host.Run("Spawner pauseSpawner");
		enemies[0].GetComponent<Status>().ApplyDamage(50);
		host.Run("wait 4");
		Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
		host.Run("Spawner resumeSpawner");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
	}

	[Fact]
	public void EscapePausesAndResumesAndClosesTheSettingsFirst() {
		var host = Game.Level("touch", 0);
		// Escape does nothing while the title is still shown.
		host.Run("key Escape");
		Assert.False(Game.Shown("PausePanel"));
		host.Run("wait 5.5");
		var enemy = GameObject.FindWithTag("Enemy");
		// Escape during play logs a banner ad, sets the time scale to 0 and swaps the main panel
		// for the pause panel, so an enemy does not move over two waited seconds.
		Assert.Contains("log: Ads: banner shown", host.Run("key Escape"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Game.Shown("PausePanel") && !Game.Shown("MainPanel"));
		var at = enemy.transform.position;
		host.Run("wait 2");
		Assert.Equal(at, enemy.transform.position);
		host.Run("click Settings");
		Assert.True(Game.Shown("SettingPanel") && !Game.Shown("PausePanel"));
		// With the settings open, Escape first returns to the pause panel; the next Escape resumes
		// and hides the banner.
		host.Run("key Escape");
		Assert.True(Game.Shown("PausePanel") && !Game.Shown("SettingPanel"));
		Assert.Contains("log: Ads: banner hidden", host.Run("key Escape"));
		Assert.True(Time.timeScale == 1 && Game.Shown("MainPanel") && !Game.Shown("PausePanel"));
		host.Run("key Escape");
		host.Run("GameController Resume");
		Assert.True(Time.timeScale == 1 && !Game.Shown("PausePanel"));
		host.Run("key Escape");
		host.Run("GameController Menu");
		host.Run("wait 0.05");
		// Menu brings the time scale back to 1 and loads scene 0.
		Assert.True(Engine.loadedLevel == 0 && Time.timeScale == 1);

		host = Game.Level("vr", 0);
		host.Run("wait 5.2");
		// With the VR control, the pause Escape logs an interstitial ad.
		Assert.Contains("log: Ads: interstitial shown", host.Run("key Escape"));
	}

	[Fact]
	public void ChangeSceneCyclesTheNightTexturesUnlessASceneIsStored() {
		var host = Game.Level("touch", 0);
		var night = Game.Get<GameController>("GameController").night_obj;
		string seen = "";
		// Each ChangeScene moves the night texture to the next number, wrapping from night3 to
		// night0; a stored scene_num is used instead.
		for (int i = 0; i < 5; i++) {
			host.Run("GameController ChangeScene");
			seen += Texture(night) + " ";
		}
		Assert.Equal("night1 night2 night3 night0 night1 ", seen);
		PlayerPrefs.SetInt("scene_num", 2);
		host.Run("GameController ChangeScene");
		Assert.Equal("night2", Texture(night));
	}

	[Fact]
	public void ResetValuesPutsWaveAndKillsBackToTwo() {
		var host = Game.Level("touch", 0);
		PlayerPrefs.SetInt("WaveNum", 7);
		PlayerPrefs.SetInt("KillCount", 7);
		host.Run("GameController ResetValues");
		Assert.Equal(new[] { 2, 2 }, new[] { PlayerPrefs.GetInt("WaveNum"), PlayerPrefs.GetInt("KillCount") });
	}

	[Fact]
	public void RadarTurnsWithTheGunsYawAndTheTrackerKeepsHeightAndYaw() {
		var host = Game.Level("touch", 0);
		// The radar keeps its own pitch of 10 and takes the gun's yaw of 90, with roll 0.
		host.Run("turn Radar 10 0 0");
		host.Run("turn Gun 20 90 5");
		Assert.Equal(new Vector3(10, 90, 0), Game.Get<Transform>("Radar").eulerAngles);
		Game.Get<Transform>("Tracker").position = new Vector3(3, 7, 4);
		string screen = host.Run("turn Tracker 20 45 10");
		// The tracker keeps x and z but is put at height -250, and of the turn it keeps only the
		// 45 yaw.
		Assert.Contains("Tracker at (3.00, -250.00, 4.00) turned (0.00, 45.00, 0.00)", screen);
	}
}
