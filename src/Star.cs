/*
 * Pools Star objects through Zenject's MonoMemoryPool. OnSpawned and OnDespawned keep a list of
 * the stars that are currently out. SpawnAllStars places every star the pool has inactive at
 * random arena spots. SpawnRandomStars scatters stars within one unit of a point. DeSpawnAllStars
 * returns every star that is out.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class Star : MonoBehaviour
{
	public class Pool : MonoMemoryPool<Star>
	{
		readonly List<Star> spawned = new List<Star>();

		protected override void OnSpawned(Star item)
		{
			base.OnSpawned(item);
			spawned.Add(item);
		}

		protected override void OnDespawned(Star item)
		{
			base.OnDespawned(item);
			spawned.Remove(item);
		}

		public void SpawnAllStars()
		{
			SpawnStars(NumInactive);
		}

		/// <summary>
		/// Random spots in the arena, as CharacterBase.Reinitialize picks them: x -16..16, y -4..5.
		/// </summary>
		public void SpawnStars(int num)
		{
			for(int i = 0; i < num; i++)
			{
				Spawn().transform.position = new Vector3(Random.Range(-16, 17), Random.Range(-4, 6), 0f);
			}
		}

		public void SpawnRandomStars(Vector3 center, int num)
		{
			for(int i = 0; i < num; i++)
			{
				Spawn().transform.position = center + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f);
			}
		}

		public void DeSpawnAllStars()
		{
			// The list is copied first because each Despawn runs OnDespawned, which removes that
			// star from spawned during the loop.
			foreach(var star in spawned.ToArray())
			{
				Despawn(star);
			}
		}
	}
}
