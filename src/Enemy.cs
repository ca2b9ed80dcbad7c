/*
 * Drives an AI character kept in an injected pool: spawning assigns its data and resets it. Its
 * free state makes it jump on a random timer and whenever it sinks too low. On each entry to the
 * free state it picks a facing, turning back toward the middle near the edges, and its body spins
 * continuously in the facing direction.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using System.Collections;
using System.Collections.Generic;

public class Enemy : CharacterBase
{
	[Inject] readonly Pool _Factory;
	[Inject(Id = AudioPlayers.Sound)] readonly AudioPlayer _SoundPlayer;

	public class Pool : MonoMemoryPool<CharacterData, Enemy>
	{
		/// <summary>
		/// Records every enemy as the pool creates it.
		/// </summary>
		public List<Enemy> enemys = new List<Enemy>();
		protected override void OnCreated(Enemy item)
		{
			base.OnCreated(item);
			enemys.Add(item);
		}
		protected override void Reinitialize(CharacterData data, Enemy enemy)
		{
			enemy._Data = data;
			enemy.Reinitialize();
		}
	}

	public class State_Free_Ai : State_Free_Base
	{
		float timer;
		float minY = -3.5f;
		float maxY = 3.5f;
		public State_Free_Ai(CharacterBase characterBase)
		{
			Owner = characterBase;
			// Gives each enemy its own band: the bottom lies between -4 and -3 and the top between
			// 3 and 4.
			minY += UnityEngine.Random.Range(-0.5f, 0.5f);
			maxY += UnityEngine.Random.Range(-0.5f, 0.5f);
		}

		public override IEnumerator EnterState()
		{
			timer = UnityEngine.Random.Range(0.1f, 1.6f);
			// Beyond x ±9 it faces back toward the centre; otherwise a coin toss picks the side.
			if(Owner.transform.position.x < -9f)
			{
				Owner.FacingRight(true);
			}
			else if(Owner.transform.position.x > 9f)
			{
				Owner.FacingRight(false);
			}
			else
			{
				Owner.FacingRight(UnityEngine.Random.Range(0, 2) == 0);
			}

			yield return null;
		}

		public override void UpdateState()
		{
			// Below minY it jumps at once. Otherwise it waits out the timer and then jumps only
			// while under maxY, so above maxY it jumps as soon as it drops below.
			if(Owner.transform.position.y < minY) // jump at bottom
			{
				Owner.SetState(Owner.state_Jumping);
			}
			else
			{
				timer -= Time.deltaTime;
				if(timer < 0f)
				{
					if(Owner.transform.position.y < maxY) // jump randomly
					{
						Owner.SetState(Owner.state_Jumping);
					}
				}
			}
		}
	}

	/// <summary>
	/// The free and dead states are created on first use and reused afterwards.
	/// </summary>
	public override MicroState<CharacterBase> State_Free => state_Free ?? (state_Free = new State_Free_Ai(this));
	public override MicroState<CharacterBase> State_Dead => state_Dead ?? (state_Dead = new State_Dead_Base(this));

	protected override void Init()
	{
		text_Name.color = Color.black;
	}

	public override void Despawn()
	{
		_Factory.Despawn(this);
	}

	public override void RotatePlan()
	{
		// Spins the body at rotateSpeed degrees per second in the facing direction.
		tran_body.Rotate(0f, 0f, DirX * rotateSpeed * Time.deltaTime);
	}

	public override void PlayAudio(AudioClipEnum clip)
	{
		_SoundPlayer.Play(clip);
	}
}
