// The example does the engine's part for the game's scripts: it builds the scenes as the editor's
// scenes hold them, runs the frames on the engine's stand-in, and reads the player's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host {

	public static void Main() {
		var host = new Host();
		Console.WriteLine(host.Run("wait 0.05"));
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.WriteLine("> " + line + "\n" + host.Run(line));
	}

	// Registers the scenes in build order, makes the plugins' objects, kept across loads, and loads the menu.
	public Host() {
		Engine.Reset();
		Engine.scenes.Add(new KeyValuePair<string, Action>("Menu", Menu));
		Engine.scenes.Add(new KeyValuePair<string, Action>("Level", Level));
		Engine.scenes.Add(new KeyValuePair<string, Action>("End", () => { }));
		UnityEngine.Object.DontDestroyOnLoad(Obj("Ads").AddComponent<AdPlugin>());
		UnityEngine.Object.DontDestroyOnLoad(Obj("PurchaseHandler").AddComponent<BillingPlugin>());
		Engine.LoadNow(0);
	}

	// Runs one command, then one frame ("wait" runs its own), and gives the screen.
	public string Run(string command) {
		try {
			var words = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words[0] == "wait") {
				double seconds = double.Parse(words[1], CultureInfo.InvariantCulture);
				for (double t = 0; t < seconds - 1e-6; t += 1.0 / Application.targetFrameRate)
					Engine.Frame(1f / Application.targetFrameRate);
				return Screen();
			}
			// The device's turn, as the gyroscope or the VR headset gives it.
			if (words[0] == "turn") {
				var angles = words[2].Split(' ').Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();
				Find(words[1]).transform.eulerAngles = new Vector3(angles[0], angles[1], angles[2]);
			}
			else if (words[0] == "key")
				Engine.key = Enum.Parse<KeyCode>(words[1]);
			else if (words[0] == "click")
				(Find(words[1]).GetComponent<Button>() ?? throw new ArgumentException(words[1] + " is no button")).onClick.Invoke();
			else
				Find(words[0]).SendMessage(words[1], words.Length > 2 ? words[2] : null);
			Engine.Frame(1f / Application.targetFrameRate);
		}
		catch (Exception e) {
			return "error: " + e.Message;
		}
		return Screen();
	}

	static GameObject Find(string name) { return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name); }

	// What OnGUI drew in the last frame, the active texts and images, the active objects (with texture, position, local position and angles where set) and the log.
	public string Screen() {
		var active = Engine.Active();
		var lines = new List<string> {
			"drawn: " + string.Join(" | ", Engine.drawn),
			"texts: " + string.Join(" | ", active.Select(g => g.GetComponent<Text>()).Where(t => t && t.text != "").Select(t => t.name + " \"" + t.text + "\"")),
			"images: " + string.Join(" | ", active.Select(g => g.GetComponent<Image>()).Where(i => i && i.enabled).Select(i => i.name + " " + i.color)),
			"objects: " + string.Join(", ", active.Select(Describe)),
		};
		lines.AddRange(Engine.log.Select(entry => "log: " + entry));
		Engine.log.Clear();
		return string.Join("\n", lines);
	}

	static string Describe(GameObject g) {
		var t = g.transform;
		var look = g.GetComponent<Renderer>();
		return g.name + (look && look.material.mainTexture ? " showing " + look.material.mainTexture.name : "") + (t.position.magnitude > 0 ? " at " + t.position : "") + (t.localPosition.magnitude > 0 ? " local " + t.localPosition : "") + (t.eulerAngles.magnitude > 0 ? " turned " + t.eulerAngles : "");
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true) {
		var g = new GameObject(name);
		g.transform.parent = parent ? parent.transform : null;
		g.SetActive(active);
		return g;
	}

	static Texture Blank(string name) { return new Texture2D(64, 64) { name = name }; }

	static void Menu() {
		var menu = Obj("Menu").AddComponent<MainGUI>();
		var title = Obj("Title");
		var choices = Obj("Choices", null, false);
		menu.play_btn = Obj("Play", title);
		menu.play_btn.AddComponent<Button>().onClick.AddListener(() => { title.SetActive(false); choices.SetActive(true); });
		menu.high_score = Obj("HighScore", title).AddComponent<Text>();
		menu.gyro_panel = Obj("GyroPanel", choices);
		menu.nongyro_panel = Obj("NonGyroPanel", choices);
		menu.iAP_Movaad = Obj("RemoveAds", choices);
		menu.tick_ = Obj("Tick", choices);
		menu.color_ = new Color32(255, 200, 0, 255);
		menu.default_color_ = new Color32(255, 255, 255, 255);
		menu.GunImage1 = Obj("Gun0", choices).AddComponent<Image>();
		menu.GunImage2 = Obj("Gun1", choices).AddComponent<Image>();
		menu.GunImage3 = Obj("Gun2", choices).AddComponent<Image>();
		menu.slider_ = Obj("Slider", choices).AddComponent<Slider>();
		menu.slider_.onValueChanged.AddListener(menu.SetSliderValue);
		menu.text_ = Obj("Sensitivity", choices).AddComponent<Text>();
	}

	static void Level() {
		var c = Obj("GameController").AddComponent<GameController>();
		c.gameObject.tag = "GameController";
		c.main_panel = Obj("MainPanel");
		c.nonvr_panel = Obj("NonVRPanel");
		c.vr_panel = Obj("VRPanel");
		c.mission_complete_panel = Obj("CompletePanel", null, false);
		c.mission_complete_banner = Obj("CompleteBanner", null, false);
		c.mission_complete_box = Obj("CompleteBox", null, false);
		c.mission_fail_panel = Obj("FailPanel", null, false);
		c.pause_panel = Obj("PausePanel", null, false);
		c.setting_panel = Obj("SettingPanel", null, false);
		Obj("Settings", c.pause_panel).AddComponent<Button>().onClick.AddListener(() => { c.setting_panel.SetActive(true); c.pause_panel.SetActive(false); });
		c.shootButton = Obj("ShootButton", c.nonvr_panel);
		c.shoot_btn = Obj("ShootBtn", c.shootButton);
		c.cross = Obj("Cross", c.vr_panel);
		c.cross_nonvr = Obj("CrossNonVR", c.nonvr_panel);
		c.sun_light = Obj("Sun");
		c.day_obj = Obj("Day");
		c.day_obj.AddComponent<Renderer>();
		c.night_obj = Obj("Night", null, false);
		c.night_obj.AddComponent<Renderer>();
		c.night_scriptleft = Obj("NightLeft");
		c.night_scriptleft.AddComponent<Nightvision>().enabled = false;
		c.night_scriptright = Obj("NightRight");
		c.night_scriptright.AddComponent<Nightvision>().enabled = false;
		c.vr_camera = Obj("VRCam");
		c.nonvr_camera = Obj("Camera");
		c.nonvr_camera.AddComponent<Navigator>().enabled = false;
		c.nonvr_camera.AddComponent<Nightvision>().enabled = false;
		c.canvas_active = Obj("Canvas").AddComponent<CanvasGroup>();
		c.text_ = new GUIStyle();
		c.text_nonvr = new GUIStyle();
		c.text_1 = new GUIStyle();
		c.gameOver_ = Blank("gameOver");
		c.day_Scene = Enumerable.Range(0, 4).Select(i => Blank("day" + i)).ToArray();
		c.night_Scene = Enumerable.Range(0, 4).Select(i => Blank("night" + i)).ToArray();

		var gun = Obj("Gun");
		c.BaseGUn = gun;
		gun.AddComponent<CapsuleCollider>();
		gun.AddComponent<SelfDamageView>();
		gun.AddComponent<SmoothMouseLook>();
		gun.AddComponent<VRCamera>();
		gun.AddComponent<Status>();
		var shooter = gun.AddComponent<GunShooter>();
		shooter.controller = c;
		shooter.Guns = Enumerable.Range(0, 3).Select(i => Obj("GunModel" + i, gun, false)).ToArray();
		shooter.Guns[1].AddComponent<WeaponLauncher>();
		// Two launchers at the gun, facing its way, for guns 0 and 2.
		shooter.Gun1 = new[] { "Launcher0a", "Launcher0b" }.Select(n => Obj(n, shooter.Guns[0]).AddComponent<WeaponLauncher>().gameObject).ToArray();
		shooter.Gun2 = new[] { "Launcher2a", "Launcher2b" }.Select(n => Obj(n, shooter.Guns[2]).AddComponent<WeaponLauncher>().gameObject).ToArray();
		shooter.gun_heat = Blank("heat");
		shooter.heat_sign = Obj("HeatSign", c.main_panel).AddComponent<Image>();
		shooter.heat_sign.enabled = false;
		shooter.audio_buzz = Obj("Buzz").AddComponent<AudioSource>();
		shooter.button_img = Obj("ShootImage", c.shoot_btn).AddComponent<Image>();
		var ui = gun.AddComponent<GunUI>();
		ui.skin = new GUISkin();
		ui.controller = c;
		ui.text_ = Obj("Hp", c.nonvr_panel).AddComponent<Text>();
		ui.text_vr1 = Obj("HpLeft", c.vr_panel).AddComponent<Text>();
		ui.text_vr2 = Obj("HpRight", c.vr_panel).AddComponent<Text>();

		c.e_spawner = Obj("Spawner");
		c.e_spawner.AddComponent<WaveManager>().gun = gun;
		Obj("GameManager").AddComponent<GameManager>().player = gun.GetComponent<Status>();
		Obj("Tracker").AddComponent<Tracker>();
		Obj("Radar").AddComponent<RotateWithGun>().gun = gun;
	}
}
