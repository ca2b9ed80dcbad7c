/*
 * Moves a pooled balloon upward while the game is in Play and returns it to its pool once it
 * reaches y 7. The pool moves each despawned balloon back to the origin.
 */
using UnityEngine;
using Zenject;

public class Balloon : MonoBehaviour
{
	[Inject] readonly Model_Game _Game;
	[Inject] readonly Pool _Factory_Balloon;

	public float speed = 1f;

	public class Pool : MonoMemoryPool<Balloon>
	{
		protected override void OnDespawned(Balloon item)
		{
			base.OnDespawned(item);
			item.transform.position = Vector3.zero;
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(_Game.rxState.Value != GameState.Play)
			return;

		transform.Translate(speed * Time.deltaTime * Vector3.up);
		if(transform.position.y >= 7f)
		{
			_Factory_Balloon.Despawn(this);
		}
	}
}
