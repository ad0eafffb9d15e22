/*
 * Drives firing of the weapon chosen in MainGUI and the heat limit on it. Start shows that weapon
 * and sets its heat limit. Update turns the fire input into heat in progress_ and locks firing
 * with cool_down at the limit, blinking the heat sign with a buzz until it cools. Shoot fires the
 * launchers. Fire input comes from PointerDown and PointerUp, or in VR mode from a forward raycast
 * at enemies.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunShooter : MonoBehaviour {


	public Texture gun_heat;
	public GameObject[]Guns;
	
	public GameObject[]Gun1;
	public GameObject[]Gun2;
	
	private bool Shooting;
	
	private int loopGun;
	private int lastindex;
	
	private bool cool_down;
	
	
	public GameController controller;
	
	
	public Image button_img;
	
	public Image heat_sign;
	
	private float heat_time;
	
	public float progress_;
	
	public AudioSource audio_buzz;
	
	public bool vr_mode;
	
	/// <summary>
	/// Heat at which firing locks; at 20 heat per second, a limit of 100 gives 5 seconds of fire
	/// and 300 gives 15.
	/// </summary>
	public float progress_limit;
	public int selected;
	public void Start () {
		if (MainGUI.selectedControl == "vr") 
			vr_mode = true;
		if (MainGUI.selectedGun == 0)
			progress_limit = 100;
		if (MainGUI.selectedGun == 1)
			progress_limit = 300;
		if (MainGUI.selectedGun == 2)
			progress_limit = 200;
		Guns[MainGUI.selectedGun].SetActive(true);
		}
	


	   /// <summary>
	   /// Scales immediate-mode GUI drawing so a layout made for the given size fills the screen; a
	   /// 1920 by 1200 screen against 1280 by 800 scales by 1.5 on both axes.
	   /// </summary>
	   public static void AutoResize(int screenWidth, int screenHeight)  {
		   Vector2 ResizeRatio = new Vector2 (Screen.width / (float)screenWidth , Screen.height / (float)screenHeight);
		   GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (ResizeRatio.x, ResizeRatio.y, 1));
		   }

	public void OnGUI () {
	
		AutoResize(1280, 800);
		
		if (controller.pause_) 
			return;

		if ( heat_sign.enabled && !controller.mission_complete )
			if (vr_mode) {
				GUI.DrawTexture ( new Rect (320-gun_heat.width/2, 300, gun_heat.width,gun_heat.height), gun_heat);
				GUI.DrawTexture ( new Rect (960-gun_heat.width/2, 300, gun_heat.width,gun_heat.height), gun_heat);
			}
		else
			GUI.DrawTexture ( new Rect (960-gun_heat.width/2 - 425, 294, gun_heat.width + 245,gun_heat.height + 30), gun_heat);
	}
	
	public bool AutoButton() {
		RaycastHit hit;
		// In VR the gun counts as firing only while a ray straight ahead from this object hits a
		// collider tagged Enemy within 500 units.
		if ( !Physics.Raycast ( transform.position, transform.TransformDirection(Vector3.forward), out hit, 500 ) )
			return false;
		
		if ( !hit.collider.gameObject.tag.Equals ("Enemy") )
			return false;
		
		return true;
		
	}
	
	public void Update () {
	
		if ( !controller )
			controller  = GameObject.FindWithTag ("GameController").GetComponent (typeof(GameController)) as GameController;		
		
		else {
			if (controller.mission_complete)
				return;
			
			if (vr_mode) 
				Shooting = AutoButton();
			
			// While locked, the sign blinks: on with the buzz for 0.8 s, then off for 0.3 s.
			if ( cool_down ) { 
				heat_time -= Time.deltaTime;
				if ( heat_time <= 0) {
					if ( heat_sign.enabled ){
						heat_time = 0.3f;
						heat_sign.enabled = false;
						audio_buzz.Stop();
					}
					else {
						heat_time = 0.8f;
						audio_buzz.Play();
						heat_sign.enabled = true;
					}
				}
			} else if ( heat_sign.enabled ) {
				heat_time -= Time.deltaTime;
				if ( heat_time <= 0 ) {
					
					audio_buzz.Stop();
					heat_sign.enabled = false;
				} 
			}
			
			if ( Shooting && !controller.dead_ && !controller.pause_ && !cool_down ) {
				progress_ += Time.deltaTime * 20;
				// Overheating drops heat back to 100 whatever the limit, so cooling to 0 at 26 per
				// second takes about 3.8 seconds.
				if ( progress_ >= progress_limit ) {
					 progress_ = 100;
					 cool_down = true;
				}
				 Shoot ();
			} else if ( progress_ >= 0 ) {
				 progress_ -= Time.deltaTime * 26;
				if ( progress_ <= 0 )
					cool_down = false;
			}
		
		
		}
	}
	
	public void Shoot () {
	
		if (MainGUI.selectedGun == 0) {
			if ( loopGun >= Gun1.Length ) 
			loopGun = 0;
			
		// A launcher fires only when the index has moved since the last call. The index advances
		// only while the last fired launcher still has ammo, and it wraps to 0 past the end, so
		// holding fire cycles through the launchers.
		if ( lastindex != loopGun  ){
			lastindex = loopGun;
			(Gun1[loopGun].GetComponent(typeof(WeaponLauncher)) as WeaponLauncher).Shoot();
		}
		
		if ((Gun1[lastindex].GetComponent(typeof(WeaponLauncher)) as WeaponLauncher).AmmoIn >= 1)
			loopGun++;
		} else if (MainGUI.selectedGun == 1) (Guns[1].GetComponent(typeof(WeaponLauncher)) as WeaponLauncher).Shoot();
		  else {
			if ( loopGun >= Gun2.Length ) 
			loopGun = 0;
			
		if ( lastindex != loopGun  ){
			lastindex = loopGun;
			(Gun2[loopGun].GetComponent(typeof(WeaponLauncher)) as WeaponLauncher).Shoot();
		}
		
		if ((Gun2[lastindex].GetComponent(typeof(WeaponLauncher)) as WeaponLauncher).AmmoIn >= 1)
			loopGun++; 	  
			  }

	}
	
	public void PointerDown () { 
			Shooting = true;
	}
	public void PointerUp () {
			Shooting = false;
	}
}
