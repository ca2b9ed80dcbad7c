/*
 * Counts a timer down each frame during Play and spawns a pooled balloon at the boat's position
 * each time the timer runs out.
 */
using UnityEngine;
using Zenject;

public class Boat : MonoBehaviour
{
	[Inject] readonly Model_Game _Game;
	[Inject] readonly Balloon.Pool _Factory_Balloon;

	public float spawnInterval = 5f;
	float timer;

	void Start()
	{
		// Adding to spawnInterval itself makes each wait 0 to 5 s longer than the one before, e.g.
		// 5 may become 7.5 and then 9.
		timer = spawnInterval += Random.Range(0f, 5f);
	}

	// Update is called once per frame
	void Update ()
	{
		if(_Game.rxState.Value != GameState.Play)
			return;

		timer -= Time.deltaTime;
		if(timer <= 0f)
		{
			// spawn
			timer = spawnInterval += Random.Range(0f, 5f);
			Balloon balloon = _Factory_Balloon.Spawn();
			balloon.transform.position = this.transform.position;
		}
	}
}
