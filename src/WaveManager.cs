using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns the wave's enemies ahead of the gun, keeping NumEnemyInWaveMax of them alive at once, and
/// flies them toward the gun, where each hits the player's Status every HitDelay seconds.
/// </summary>
public class WaveManager : MonoBehaviour {

	public GameObject gun;
	public int WaveNum;
	public int NumEnemyInWaveMax;
	public float SpawnDelay = 3;
	public float SpawnDistance = 300;
	public float EnemyHp = 50;
	public float Speed = 10;
	public float HitRange = 5;
	public float HitDelay = 2;
	public float HitDamage = 10;
	bool paused;
	int spawned;
	int killed;
	float spawn_timer;
	// Each enemy with the time left before its next hit.
	Dictionary<GameObject,float> enemies = new Dictionary<GameObject,float>();

	public void UpdateWave(int wave)
	{
		WaveNum = wave;
		NumEnemyInWaveMax = wave;
	}

	public void pauseSpawner()
	{
		paused = true;
	}

	public void resumeSpawner()
	{
		paused = false;
	}

	public void currentlyKilled(int kills)
	{
		killed = kills;
	}

	void Update () {
		spawn_timer -= Time.deltaTime;
		if(!paused && spawned-killed < NumEnemyInWaveMax && spawn_timer <= 0)
		{
			spawn_timer = SpawnDelay;
			Spawn();
		}
		foreach(GameObject enemy in new List<GameObject>(enemies.Keys))
		{
			if(!enemy)
			{
				enemies.Remove(enemy);
				continue;
			}
			Vector3 to_gun = gun.transform.position - enemy.transform.position;
			if(to_gun.magnitude > HitRange)
				enemy.transform.position += to_gun * (Mathf.Min(Speed*Time.deltaTime, to_gun.magnitude-HitRange) / to_gun.magnitude);
			else if((enemies[enemy] -= Time.deltaTime) <= 0)
			{
				enemies[enemy] = HitDelay;
				(gun.GetComponent(typeof(Status)) as Status).ApplyDamage(HitDamage);
			}
		}
	}

	void Spawn()
	{
		spawned++;
		GameObject enemy = new GameObject("Enemy");
		enemy.tag = "Enemy";
		(enemy.AddComponent(typeof(CapsuleCollider)) as CapsuleCollider).radius = 3;
		(enemy.AddComponent(typeof(Status)) as Status).Hp = EnemyHp;
		enemy.transform.position = gun.transform.position + gun.transform.TransformDirection(Vector3.forward) * SpawnDistance;
		enemies[enemy] = 0;
	}
}
