/*
 * Runs one wave-based level of a shooter. Start applies the control mode and gun chosen in
 * MainGUI's statics, then shows a level banner for five seconds before telling the spawner the
 * wave number and reading the kill target from PlayerPrefs. Each Update handles the escape key,
 * crosshair visibility, the day or night scene and the level-complete check. Once kills reach the
 * target, the spawner is paused, and the level completes after no Enemy-tagged objects remain. VR
 * then counts down and reloads scene 1 with higher WaveNum and KillCount values, while non-VR
 * shows an ad and a panel. The spawner and the ad object are driven through SendMessage.
 */
using UnityEngine;
using System.Collections;

public class GameController: MonoBehaviour {
	/// <summary>
	/// Kills in the current wave, compared with kill_count_limit in CheckLevelComplete.
	/// </summary>
	int kill_count;
	public GameObject shoot_btn;
	public GameObject cross;
	public GameObject cross_nonvr;
	public GameObject sun_light;
	public GameObject night_scriptleft;
	public GameObject night_scriptright;
	public GameObject BaseGUn;
	public GameObject day_obj;
	public GameObject night_obj;
	public GameObject e_spawner;
	/// <summary>
	/// This stays 0 until waitBeforeStart finishes. CheckLevelComplete skips while level_text is
	/// true, and the coroutine sets level_text before its first yield, inside Start.
	/// </summary>
	int kill_count_limit;
	float dead_timer;
	float mission_complete_timer;
	public GUIStyle text_;
	public GUIStyle text_nonvr;
	public GUIStyle text_1;
	public bool dead_;
	public bool pause_;
	public bool night_Vision;
	bool clear_arena;
	bool level_text;
	public bool mission_complete;
	int Swidth = 1280;
	int Sheight = 800;
	/// <summary>
	/// Static, so it survives scene reloads; only the first load of this scene in the process is
	/// forced to daytime.
	/// </summary>
	public static bool first_Time = true;
	public Texture gameOver_;
	public Texture[] day_Scene;
	public Texture[] night_Scene;
	public GameObject vr_camera, nonvr_camera, shootButton;
	public bool vr_mode;
	public CanvasGroup canvas_active;
	public GameObject nonvr_panel,vr_panel, main_panel, mission_complete_panel,mission_complete_box,mission_complete_banner, mission_fail_panel, pause_panel, setting_panel;
	/// <summary>
	/// Static count of non-VR deaths across reloads; every third one shows an interstitial.
	/// </summary>
	public static int fail_time;

	public int num;

	/// <summary>
	/// These are the same defaults of 2 used as fallbacks by the GetInt calls below.
	/// </summary>
	public void ResetValues(){
		PlayerPrefs.SetInt("WaveNum",2);
		PlayerPrefs.SetInt("KillCount",2);
	}
	public void GameOver()
	{
		// The guard makes a death take effect once, even if GameOver is called repeatedly.
		if(!dead_)
		{
			if(!vr_mode)
			{
				// Example: the third non-VR death resets the count to 0 and shows an interstitial.
				fail_time++;
				if(fail_time>=3)
				{
					fail_time=0;
					showAd();
				}
			}
			PlayerPrefs.SetInt("dead_",1);
			BaseGUn.GetComponent<CapsuleCollider>().enabled=false;
			(BaseGUn.GetComponent("SelfDamageView") as MonoBehaviour).enabled=false;
			(BaseGUn.GetComponent("SmoothMouseLook") as MonoBehaviour).enabled=false;
			(nonvr_camera.GetComponent("Navigator") as MonoBehaviour).enabled=true;
			main_panel.SetActive(false);
			dead_=true;
			// Update only counts this down in VR mode, where it drives the automatic restart and
			// the OnGUI countdown.
			dead_timer=6f;
			e_spawner.SendMessage("pauseSpawner");
			mission_fail_panel.SetActive(true);
		}
	}

	public void ChangeScene()
	{
		// num cycles 0, 1, 2, 3, 0. It only matters as the fallback when no scene_num key is
		// stored, so night_Scene needs at least four entries in that case.
		num++;
		if(num>3)
			num=0;
		night_obj.GetComponent<Renderer>().material.mainTexture=night_Scene[PlayerPrefs.GetInt("scene_num",num)];
	}
	void Awake()
	{
		QualitySettings.vSyncCount=0;
		Application.targetFrameRate =30;
		PlayerPrefs.SetInt("dead_",0);
		// Random.value lies in [0, 1], so this gives -1 to 9 after the subtraction. Example: 0.65
		// becomes 6.5, then 7, then 6, which is above 5, so night vision is chosen.
		float random = Mathf.CeilToInt(Random.value*10);
		random-=1;
		if(random>5)
			night_Vision=true;
		if(first_Time)
		{
			first_Time=false;
			night_Vision=false;
			Debug.Log("first time");
		}

		// The stored scene_num must be a valid index into both texture arrays.
		if(night_Vision)
			night_obj.GetComponent<Renderer>().material.mainTexture=night_Scene[PlayerPrefs.GetInt("scene_num",0)];
		else
			day_obj.GetComponent<Renderer>().material.mainTexture=day_Scene[PlayerPrefs.GetInt("scene_num",0)];
	}

	// Use this for initialization
	void Start () {
		// timeScale persists across scene loads, so a level entered after Pause set it to 0 would
		// otherwise stay frozen.
		Time.timeScale=1;
		SetControl();
		StartCoroutine(waitBeforeStart());
	}

	public void Update()
	{
		// The ad object is searched for by name every frame until it exists. The banner is hidden
		// once it is found.
		if(!ads)
		{
			ads = GameObject.Find("Ads");
			if(ads!=null)
				IsShowBanner(false);
		}
		BackButton();
		// Only VR restarts by itself; non-VR relies on mission_fail_panel.
		if(dead_ && vr_mode)
		{
			if(dead_timer>0)
				dead_timer-=Time.deltaTime;
			else
			{
				dead_=false;
				Restart();
			}
		}

		HairCrossSign();
		HandleNightVision();
		CheckLevelComplete();
	}


	IEnumerator waitBeforeStart()
	{
		main_panel.SetActive(false);
		level_text=true;
		// WaitForSeconds uses scaled time, so pausing during the banner stretches it.
		yield return new WaitForSeconds(5);
		level_text=false;
		main_panel.SetActive(true);
		// The spawner must have an UpdateWave method that takes the wave number.
		e_spawner.SendMessage("UpdateWave",PlayerPrefs.GetInt("WaveNum",2));
		kill_count_limit= PlayerPrefs.GetInt("KillCount",2);
		Debug.Log("kill_count_limit "+kill_count_limit);
	}


	IEnumerator WaitForNextWave()
	{
		PlayerPrefs.SetInt("WaveNum",PlayerPrefs.GetInt("WaveNum",2)+1);
		e_spawner.SendMessage("UpdateWave",PlayerPrefs.GetInt("WaveNum",2));
		PlayerPrefs.SetInt("KillCount",PlayerPrefs.GetInt("KillCount",2)+1);
		kill_count_limit= PlayerPrefs.GetInt("KillCount",2);
		yield return new WaitForSeconds(10);
		e_spawner.SendMessage("resumeSpawner");
		kill_count=0;
		clear_arena = false;
	}

	/// <summary>
	/// In VR mode the group is hidden even when show is true.
	/// </summary>
	void HandleCanvasGroup(CanvasGroup can_gp, bool show)
	{
		if(show && !vr_mode)
		{
			can_gp.alpha =1;
			can_gp.interactable=true;
			can_gp.blocksRaycasts=true;
		}
		else
		{
			can_gp.alpha =0;
			can_gp.interactable=false;
			can_gp.blocksRaycasts=false;
		}
	}

	public static void AutoResize(int screenWidth, int screenHeight){
		// Scales IMGUI so drawing coordinates are in a 1280x800 space. Example: on a 1920x1200
		// screen both ratios are 1.5.
		Vector2 resizeRatio = new Vector2(Screen.width / (float)screenWidth, Screen.height / (float)screenHeight);
			GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, new Vector3 (resizeRatio.x, resizeRatio.y, 1.0f));

	}
	public void OnGUI()
	{

		AutoResize(Swidth, Sheight);
		if(dead_)
		{
			if(vr_mode)
			{
				// VR draws each element twice, centred at a quarter and three quarters of the
				// width, once for each eye's half of the screen.
				GUI.DrawTexture(new Rect((Swidth*0.25f)-(gameOver_.width/2),Sheight/2-gameOver_.height/2,gameOver_.width,gameOver_.height), gameOver_);
				GUI.DrawTexture(new Rect((Swidth*0.75f)-(gameOver_.width/2),Sheight/2-gameOver_.height/2,gameOver_.width,gameOver_.height), gameOver_);
				GUI.Label (new Rect((Swidth*0.25f)-100, (Sheight/2-100),200,200),"GAME OVER",text_1);
				GUI.Label (new Rect((Swidth*0.75f)-100, (Sheight/2-100),200,200),"GAME OVER",text_1);
				GUI.Label (new Rect((Swidth*0.25f)-100, (Sheight/2+50),200,200),"Restart In\n\n"+dead_timer.ToString("F0"),text_1);
				GUI.Label (new Rect((Swidth*0.75f)-100, (Sheight/2+50),200,200),"Restart In\n\n"+dead_timer.ToString("F0"),text_1);
			}
		}
		else if(mission_complete)
		{
			if(vr_mode)
			{
				GUI.DrawTexture(new Rect((Swidth*0.25f)-(gameOver_.width/2),Sheight/2-gameOver_.height/2,gameOver_.width,gameOver_.height), gameOver_);
				GUI.DrawTexture(new Rect((Swidth*0.75f)-(gameOver_.width/2),Sheight/2-gameOver_.height/2,gameOver_.width,gameOver_.height), gameOver_);
				GUI.Label (new Rect((Swidth*0.25f)-100, (Sheight/2-100),200,200),"Completed",text_1);
				GUI.Label (new Rect((Swidth*0.75f)-100, (Sheight/2-100),200,200),"Completed",text_1);
				GUI.Label (new Rect((Swidth*0.25f)-100, (Sheight/2+50),200,200),"Restart In\n\n"+mission_complete_timer.ToString("F0"),text_1);
				GUI.Label (new Rect((Swidth*0.75f)-100, (Sheight/2+50),200,200),"Restart In\n\n"+mission_complete_timer.ToString("F0"),text_1);
			}
		}
		else
		{
			// While paused, no level banner is drawn.
			if(pause_)
				return;
			if(level_text)
			{
				if(vr_mode)
				{
					// The shown level is WaveNum minus 1, so the default WaveNum of 2 shows
					// LEVEL1.
					GUI.Label (new Rect(Swidth*0.25f-100,Sheight/2-100,200,200),"LEVEL"+(PlayerPrefs.GetInt("WaveNum",2)-1),text_);
					GUI.Label (new Rect((Swidth*0.75f-100),Sheight/2-100,200,200),"LEVEL"+(PlayerPrefs.GetInt("WaveNum",2)-1),text_);
				}
				else
				{
					// This places the label's left edge at 1280*0.75-100-334 = 526.
					GUI.Label (new Rect(Swidth*0.75f-100-334,Sheight/2-100,200,200),"LEVEL"+(PlayerPrefs.GetInt("WaveNum",2)-1),text_nonvr);
				}
			}

		}

	}

	public void EnemyKilled()
	{
		kill_count++;
		e_spawner.SendMessage("currentlyKilled",kill_count);
		PlayerPrefs.SetInt("TotalKills",PlayerPrefs.GetInt("TotalKills",0)+1);
		// Reaching the target records the current WaveNum as the saved Level.
		if(kill_count>=kill_count_limit)
			PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("WaveNum",2));
	}

	/// <summary>
	/// Sets the timer to 3, 2 and 1 one second apart so OnGUI can show a countdown, then loads the
	/// next level.
	/// </summary>
	IEnumerator NextWave()
	{
		mission_complete_timer=3;
		yield return new WaitForSeconds(1f);
		mission_complete_timer=2;
		yield return new WaitForSeconds(1f);
		mission_complete_timer=1;
		yield return new WaitForSeconds(1f);
		loadNextLevel();
	}

	public void loadNextLevel()
	{
		// Example: KillCount 2 and WaveNum 2 become 3 and 3, so the reloaded scene shows LEVEL2
		// and requires three kills.
		PlayerPrefs.SetInt("KillCount",PlayerPrefs.GetInt("KillCount",2)+1);
		PlayerPrefs.SetInt("WaveNum",PlayerPrefs.GetInt("WaveNum",2)+1);
		Application.LoadLevel(1);
	}

	public void Restart()
	{
		Application.LoadLevel(1);
	}



	public void Resume()
	{
		Time.timeScale=1;
		pause_=false;
		main_panel.SetActive(true);
		pause_panel.SetActive(false);
		IsShowBanner(false);
	}
	public void Pause()
	{
		// With timeScale 0, deltaTime-based logic and WaitForSeconds coroutines stop until Resume.
		Time.timeScale=0;
		pause_=true;
		if(vr_mode)
			showAd();
		main_panel.SetActive(false);
		pause_panel.SetActive(true);
		IsShowBanner(true);
	}

	public void Menu()
	{
		Application.LoadLevel(0);
	}

	/// <summary>
	/// This assumes Update has already found the ads object.
	/// </summary>
	public void IsShowBanner(bool show)
	{
		if(show)		
			ads.SendMessage("showAdmobBanner");
		else
			ads.SendMessage("HideAdmobbanner");
	}

	/// <summary>
	/// Branches on the static string set in the menu. "touch" disables VRCamera on the gun, while
	/// "gyro" enables it with the non-VR camera. "vr" switches to the VR camera and skips
	/// GunCameraPosition. Any other value changes nothing and leaves vr_mode false.
	/// </summary>
	public void SetControl()
	{


		if(MainGUI.selectedControl == "touch")
		{
			nonvr_panel.SetActive(true);
			vr_panel.SetActive(false);
			vr_mode = false;
			vr_camera.SetActive(false);
			nonvr_camera.SetActive(true);
			shootButton.SetActive(true);
			(BaseGUn.GetComponent("VRCamera") as MonoBehaviour).enabled=false;
			GunCameraPosition();
			return;
		}
		if(MainGUI.selectedControl == "gyro")
		{
			nonvr_panel.SetActive(true);
			vr_panel.SetActive(false);
			vr_mode = false;
			vr_camera.SetActive(false);
			shootButton.SetActive(true);
			nonvr_camera.SetActive(true);
			(BaseGUn.GetComponent("VRCamera") as MonoBehaviour).enabled=true;
			GunCameraPosition();
			return;
		}
		if(MainGUI.selectedControl == "vr")
		{
			nonvr_panel.SetActive(false);
			vr_panel.SetActive(true);
			vr_mode = true;
			vr_camera.SetActive(true);
			shootButton.SetActive(false);
			nonvr_camera.SetActive(false);
			(BaseGUn.GetComponent("VRCamera") as MonoBehaviour).enabled=true;
			return;
		}

	}

	void HandleNightVision()
	{
		if(night_Vision)
		{
			// The check makes the switch to night happen once, because afterwards the sun is off
			// and night_obj is active.
			if(sun_light.active == true || night_obj.active==false)
			{
				sun_light.SetActive(false);
				(night_scriptleft.GetComponent("Nightvision") as MonoBehaviour).enabled= true;
				(night_scriptright.GetComponent("Nightvision") as MonoBehaviour).enabled= true;
				(nonvr_camera.GetComponent("Nightvision") as MonoBehaviour).enabled= true;

				day_obj.SetActive(false);
				night_obj.SetActive(true);
			}
		}
		else
		{

			if(!sun_light.active && night_Vision == false)
			{
				sun_light.SetActive(true);
				day_obj.SetActive(true);
				night_obj.SetActive(false);
				(night_scriptleft.GetComponent("Nightvision") as MonoBehaviour).enabled= false;
				(night_scriptright.GetComponent("Nightvision") as MonoBehaviour).enabled = false;
			}
		}
	}

	public GameObject ads;

	void HairCrossSign()
	{
		// The crosshair and shoot button are hidden during pause, death, the level banner and
		// mission complete.
		if(pause_ || dead_ || level_text|| mission_complete)
		{
			cross.SetActive(false);
			cross_nonvr.SetActive(false);
			shoot_btn.SetActive(false);
		}
		else
		{
			cross.SetActive(true);
			cross_nonvr.SetActive(true);
			shoot_btn.SetActive(true);

		}
	}

	void CheckLevelComplete()
	{
		GameObject [] remaining_enemies = GameObject.FindGameObjectsWithTag("Enemy");
		if( kill_count>=kill_count_limit && !level_text && !mission_complete)
		{
			// On the first frame the target is reached, this pauses the spawner. Later frames wait
			// until no Enemy-tagged objects remain before completing.
			if(!clear_arena)
			{
				clear_arena = true;
				e_spawner.SendMessage("pauseSpawner");
			}
			else if(remaining_enemies.Length ==0)
			{
				// Setting mission_complete stops this check from starting the completion
				// coroutines again.
				mission_complete = true;
				if(vr_mode)
					StartCoroutine(NextWave());
				else
					StartCoroutine(waitForAd());					
			}
		}
	}

	/// <summary>
	/// Shows the completion banner, waits 1 s, shows an interstitial, and after 3 more seconds
	/// swaps the banner for mission_complete_box.
	/// </summary>
	IEnumerator waitForAd()
	{
		main_panel.SetActive(false);
		mission_complete_panel.SetActive(true);
		mission_complete_banner.SetActive(true);
		yield return new WaitForSeconds(1f);
		showAd();
		yield return new WaitForSeconds(3f);
		mission_complete_banner.SetActive(false);
		mission_complete_box.SetActive(true);
	}

	void BackButton()
	{
		// Escape first closes settings back to the pause panel. Otherwise it toggles pause, but
		// only during active play.
		if (Input.GetKeyDown(KeyCode.Escape) && setting_panel.activeInHierarchy)
		{
			setting_panel.SetActive(false);
			pause_panel.SetActive(true);
		}
		else if(Input.GetKeyDown(KeyCode.Escape) && !dead_ && !level_text && !mission_complete)
		{
			if(pause_)
			{
				Resume();
			}
			else
			{
				Pause();
			}
		}
	}
	public void showAd()
	{
		ads.SendMessage("AdmobInterstital");
	}

	/// <summary>
	/// Each gun index has its own camera offset; values other than 0 to 2 leave the position
	/// unchanged.
	/// </summary>
	public void GunCameraPosition()
	{
		if(MainGUI.selectedGun == 0)
			nonvr_camera.transform.localPosition = new Vector3(0 , 2.54f,-0.05f);
		if(MainGUI.selectedGun == 1)
			nonvr_camera.transform.localPosition = new Vector3(0 , 1.71f,-0.05f);
		if(MainGUI.selectedGun == 2)
			nonvr_camera.transform.localPosition = new Vector3(0 , 2.26f,0.95f);
	}


}
