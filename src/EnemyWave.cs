using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A wave of enemies of one mission part. It hands itself to each of its animals when it wakes,
/// before their Start.
/// </summary>
public class EnemyWave : MonoBehaviour
{
	public List<GameObject> enemies = new List<GameObject>();
	public MiniMission minimission;

	void Awake()
	{
		foreach (GameObject enemy in enemies)
			enemy.GetComponent<AnimalController>().enemyWave = this;
	}

	public void removeEnemy(GameObject enemy)
	{
		enemies.Remove(enemy);
	}
}
