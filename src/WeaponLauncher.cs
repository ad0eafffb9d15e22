using UnityEngine;

/// <summary>
/// One launcher of a gun: fires a round along its forward at most once per FireDelay while it holds
/// ammo, damaging the Status that the round hits, and reloads ReloadTime after it runs empty.
/// </summary>
public class WeaponLauncher : MonoBehaviour {

	public int AmmoMax = 30;
	public int AmmoIn = 30;
	public float FireDelay = 0.1f;
	public float ReloadTime = 2;
	public float Damage = 5;
	public float Range = 1000;
	float timer;

	void Update () {
		timer -= Time.deltaTime;
		if(AmmoIn<1 && timer<=0)
			AmmoIn = AmmoMax;
	}

	public void Shoot () {
		if(AmmoIn<1 || timer>0)
			return;
		AmmoIn--;
		timer = AmmoIn>0 ? FireDelay : ReloadTime;
		RaycastHit hit;
		if(Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Range))
		{
			Status status = hit.collider.GetComponent(typeof(Status)) as Status;
			if(status)
				status.ApplyDamage(Damage);
		}
	}
}
