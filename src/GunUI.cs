/*
 * Shows the player's health from the Status component on this object as a whole-number percentage.
 * Outside VR it writes one text. In VR it writes two texts and shows the controller's VR panel
 * only while the game is neither paused nor over.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunUI : MonoBehaviour {

	public GUISkin skin;
	public GameController controller;
	
	public bool vr_mode;	
	
	public Text text_;
	
	public Text text_vr1;
	public Text text_vr2;
	public void Start () {
		if (MainGUI.selectedControl == "vr") 
			vr_mode = true;
		
	}
	
	public void Update () {
	// The GameController is looked up by tag each frame until one is found; until then OnGUI in VR
	// mode returns before drawing.
	if ( !controller )
			controller  = GameObject.FindWithTag ("GameController").GetComponent (typeof(GameController)) as GameController;		
		
	}
	
	   public static void AutoResize(int screenWidth, int screenHeight)  {
		   Vector2 ResizeRatio = new Vector2 (Screen.width / (float)screenWidth , Screen.height / (float)screenHeight);
		   GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (ResizeRatio.x, ResizeRatio.y, 1));
		   }
	
	public void OnGUI () {
		
		if (!vr_mode)
			text_.text = (GetComponent(typeof(Status)) as Status).Hp.ToString("F0") + "%";
		else {
			
			AutoResize(1280, 800);
		
			if ( !controller )
				return;
			
			// The skin's label is set to size 30 and upper left here, then set back to 13 and
			// upper right at the end of the VR branch.
			if ( skin ) {
				GUI.skin = skin;
				skin.label.fontSize = 30;
				skin.label.alignment = TextAnchor.UpperLeft;
			}
		
			if ( (GetComponent(typeof(Status)) as Status) && !controller.pause_ && !controller.dead_) {
				text_vr1.text = (GetComponent(typeof(Status)) as Status).Hp.ToString("F0") + "%";
				text_vr2.text = (GetComponent(typeof(Status)) as Status).Hp.ToString("F0") + "%";
				controller.vr_panel.SetActive(true);
			} else controller.vr_panel.SetActive(false);
			
			if ( skin ) {
				skin.label.fontSize = 13;
				skin.label.alignment = TextAnchor.UpperRight;
			}
		}
			
	}
}
