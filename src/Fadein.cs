using UnityEngine;

/// <summary>
/// Fades a blank full-screen texture in over the screen (FadeOut) and away again (FadeIn), in
/// fade_time seconds.
/// </summary>
public class Fadein : MonoBehaviour {

	public Texture fade_texture;
	public float fade_time = 1;
	public float alpha;
	float direction;

	public void FadeOut()
	{
		direction = 1;
	}

	public void FadeIn()
	{
		direction = -1;
	}

	void Update () {
		alpha = Mathf.Clamp01(alpha + direction*Time.deltaTime/fade_time);
	}

	void OnGUI () {
		if(!fade_texture)
			fade_texture = new Texture2D(1,1);
		if(alpha<=0)
			return;
		GUI.color = new Color(1,1,1,alpha);
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), fade_texture);
		GUI.color = new Color(1,1,1,1);
	}
}
