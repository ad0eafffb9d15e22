/*
 * Checks the menu scene through the host. The tests cover the banner and the control panel shown
 * on Play, and the high score, sensitivity and gun highlight read from PlayerPrefs and the MainGUI
 * statics. They also cover the choices stored for the level, the return from level 1 to the
 * choices, and the remove_ads pack. The selected gun is drawn in RGBA(255, 200, 0, 255) and the
 * others in white. After changing stored values, a test reloads scene 0 so that the menu reads
 * them again.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void MenuOpensWithBannerPanelsHighScoreSensitivityAndSavedGun() {
		var host = Game.Launch();
		// The banner log may come either on start or on Play, so both outputs are searched
		// together.
		Assert.Contains("log: Ads: banner shown", host.Run("wait 0.05") + host.Run("click Play"));
		Assert.True(Game.Shown("NonGyroPanel"));
		Assert.False(Game.Shown("GyroPanel"));
		// With nothing stored and no gyroscope: only the non-gyro panel, no high score,
		// sensitivity 2.14 and gun 0 highlighted.
		Assert.DoesNotContain("High Score", host.Screen());
		Assert.Contains("Sensitivity \"2.14\"", host.Screen());
		Assert.Contains("Gun0 RGBA(255, 200, 0, 255) | Gun1 RGBA(255, 255, 255, 255)", host.Screen());

		PlayerPrefs.SetInt("TotalKills", 3);
		PlayerPrefs.SetFloat("sensitivity", 4.5f);
		MainGUI.selectedGun = 2;
		SystemInfo.supportsGyroscope = true;
		// The reload makes the menu pick up the stored kills, sensitivity and gun 2, along with
		// gyroscope support.
		Application.LoadLevel(0);
		Assert.Contains("HighScore \"High Score : 24\"", host.Run("wait 0.1"));
		string screen = host.Run("click Play");
		Assert.True(Game.Shown("GyroPanel"));
		Assert.False(Game.Shown("NonGyroPanel"));
		Assert.Contains("Sensitivity \"4.5\"", screen);
		Assert.Contains("Gun1 RGBA(255, 255, 255, 255) | Gun2 RGBA(255, 200, 0, 255)", screen);
	}

	[Fact]
	public void ChoicesAreSavedForTheLevel() {
		var host = Game.Launch();
		host.Run("click Play");
		host.Run("Menu SelectControl gyro");
		Assert.Equal("gyro", MainGUI.selectedControl);
		Assert.Contains("Gun1 RGBA(255, 200, 0, 255)", host.Run("Menu SelectGun 1"));
		Assert.Equal(1, MainGUI.selectedGun);
		// Level 3 stores 4 for both the kill count and the wave number.
		host.Run("Menu SetLevel 3");
		Assert.Equal(4, PlayerPrefs.GetInt("KillCount"));
		Assert.Equal(4, PlayerPrefs.GetInt("WaveNum"));
		host.Run("Menu SetScene 2");
		Assert.Equal(2, PlayerPrefs.GetInt("scene_num"));
		// Moving the slider shows the new sensitivity and saves it.
		Assert.Contains("Sensitivity \"3.5\"", host.Run("Slider set_value 3.5"));
		Assert.Equal(3.5f, PlayerPrefs.GetFloat("sensitivity"));
		PlayerPrefs.SetInt("TotalKills", 9);
		// Puts wave and kills back to 2 and total kills to 0.
		host.Run("Menu ResetValues");
		Assert.Equal(new[] { 2, 2, 0 }, new[] { PlayerPrefs.GetInt("WaveNum"), PlayerPrefs.GetInt("KillCount"), PlayerPrefs.GetInt("TotalKills") });
	}

	[Fact]
	public void PlayLeavesForLevelOneAndAfterTheInterstitialTheMenuOpensOnTheChoices() {
		var host = Game.Launch();
		host.Run("click Play");
		Assert.False(Game.Shown("Title"));
		Assert.True(Game.Shown("Choices"));
		Assert.Contains("log: Ads: interstitial shown", host.Run("Menu ShowInterstital"));
		// Only the first call logs an interstitial.
		Assert.DoesNotContain("interstitial", host.Run("Menu ShowInterstital"));
		host.Run("Menu PlayGame");
		Assert.Equal(1, Engine.loadedLevel);
		host.Run("GameController Menu");
		Assert.Equal(0, Engine.loadedLevel);
		// Back from level 1, the menu opens on the choices and not on the title.
		host.Run("wait 0.05");
		Assert.True(Game.Shown("Choices"));
		Assert.False(Game.Shown("Title"));
	}

	[Fact]
	public void RemoveAdsIsNotBoughtAndStaysShownUntilPaid() {
		var host = Game.Launch();
		host.Run("click Play");
		// Not bought here, so Purchase stays 0 and the button stays shown until Purchase is set to
		// 1.
		Assert.Contains("log: PurchaseHandler: remove_ads not bought", host.Run("Menu OnClickPack remove_ads"));
		Assert.Equal(0, PlayerPrefs.GetInt("Purchase"));
		Assert.True(Game.Shown("RemoveAds"));
		PlayerPrefs.SetInt("Purchase", 1);
		host.Run("wait 0.05");
		Assert.False(Game.Shown("RemoveAds"));
	}
}
