using UnityEngine;

/// <summary>
/// Health of the player's gun or of an enemy. At 0 an enemy is counted as a kill and destroyed, and
/// the player's game is over.
/// </summary>
public class Status : MonoBehaviour {

	public float Hp = 100;

	public void ApplyDamage(float damage)
	{
		if(Hp<=0)
			return;
		Hp-=damage;
		if(Hp>0)
			return;
		Hp=0;
		GameController controller = GameObject.FindWithTag("GameController").GetComponent(typeof(GameController)) as GameController;
		if(gameObject.tag=="Enemy")
		{
			controller.EnemyKilled();
			Destroy(gameObject);
		}
		else
			controller.GameOver();
	}
}
