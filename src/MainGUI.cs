/*
 * Runs the menu scene. It shows the gyro or non-gyro control panel depending on device support,
 * and stores the player's choices in statics read by GameController (control mode, gun) and in
 * PlayerPrefs (scene, level, sensitivity). Ad and purchase objects are searched for by name each
 * frame until found and are then driven with SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainGUI : MonoBehaviour {

	public GameObject play_btn;

	public GameObject gyro_panel, nongyro_panel;

	public GameObject iAP_Movaad;

	public GameObject tick_;



	public Color32 color_, default_color_;
	public Image GunImage1, GunImage2, GunImage3;
	public static string selectedControl;
	public static int selectedGun;
	public Text high_score;
	public Slider slider_;

	public GameObject ads;
	public GameObject in_app_purchases;

	public void ResetValues(){
		PlayerPrefs.SetInt("WaveNum",2);
		PlayerPrefs.SetInt("KillCount",2);
		PlayerPrefs.SetInt("TotalKills",0);
	}

	public Text text_;
	// Use this for initialization
	public static bool firstTime = true;
	void Start () {
		QualitySettings.vSyncCount=0;
		Application.targetFrameRate =20;
		Time.timeScale=1;
		if(!SystemInfo.supportsGyroscope)
		{
			gyro_panel.SetActive(false);
			nongyro_panel.SetActive(true);
		}
		else
		{
			gyro_panel.SetActive(true);
			nongyro_panel.SetActive(false);
		}
		if(firstTime==false)
			play_btn.GetComponent<Button>().onClick.Invoke();
		if(PlayerPrefs.GetInt("TotalKills",0)>0)
			high_score.text = "High Score : "+(PlayerPrefs.GetInt("TotalKills",0)*8);
		// If no sensitivity is saved, the slider starts at 2.14.
		slider_.value = PlayerPrefs.GetFloat("sensitivity",2.14f);
		text_.text  = slider_.value.ToString();
		SelectGun(selectedGun);
	}


	// Update is called once per frame
	public void Update () {
		if(!ads)
		{
			ads = GameObject.Find("Ads");
			if(ads!=null)
				IsShowBanner(true);
		}
		if(!in_app_purchases)
		{
			in_app_purchases = GameObject.Find("PurchaseHandler");
		}
		if(PlayerPrefs.GetInt("Purchase",0)==1)
			iAP_Movaad.SetActive(false);
		else
			iAP_Movaad.SetActive(true);
	}

	public void IsShowBanner(bool show)
	{
		if(show)		
			ads.SendMessage("showAdmobBanner");
		else
			ads.SendMessage("HideAdmobbanner");
	}
			
	public void PlayGame()
	{
		Application.LoadLevel(1);
	}

	public void SetScene(int num)
	{
		PlayerPrefs.SetInt("scene_num",num);
	}	

	public void OnClickPack(string item)
	{
		in_app_purchases.SendMessage("Purchase",item);
	}

	public void SetLevel(int num)
	{
		// Example: SetLevel(1) stores 2 in both keys, so the level shows LEVEL1 and needs two
		// kills.
		num++;
		PlayerPrefs.SetInt("KillCount",num);
		PlayerPrefs.SetInt("WaveNum",num);
	}

	public void SelectControl(string control)
	{
		selectedControl = control;
	}
	public void ShowInterstital()
	{
		if(firstTime)
		{
			firstTime=false;
			AdmobInterstital();
		}
	}
	public void AdmobInterstital()
	{
		ads.SendMessage("AdmobInterstital");
	}	
	public void SetSliderValue()
	{
		text_.text  = slider_.value.ToString();
		PlayerPrefs.SetFloat("sensitivity",slider_.value);
	}
	/// <summary>
	/// All three images are reset first, so only the chosen gun stays highlighted; values outside 0
	/// to 2 highlight none.
	/// </summary>
	public void SelectGun(int num)
	{
		selectedGun = num;
		GunImage1.color = default_color_;
		GunImage2.color = default_color_;
		GunImage3.color = default_color_;
		if(num == 0)
			GunImage1.color = color_;
		else if(num == 1)
			GunImage2.color = color_;
		else if(num ==2)
			GunImage3.color = color_;
	}
}
