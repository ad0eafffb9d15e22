using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example as a new launch of the game: its statics as at launch, then the host's menu.
static class Game {
	public static Host Launch() {
		MainGUI.selectedControl = null;
		MainGUI.selectedGun = 0;
		MainGUI.firstTime = true;
		GameController.first_Time = true;
		GameController.fail_time = 0;
		SystemInfo.supportsGyroscope = false;
		return new Host();
	}

	// From the menu into level 1 with the control and the gun chosen.
	public static Host Level(string control, int gun, string level = null) {
		var host = Launch();
		host.Run("Menu SelectControl " + control);
		host.Run("Menu SelectGun " + gun);
		if (level != null)
			host.Run("Menu SetLevel " + level);
		host.Run("Menu PlayGame");
		return host;
	}

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	public static bool Shown(string name) { return GameObject.Find(name) != null; }
}
