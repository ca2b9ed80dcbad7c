/*
 * Drives the player-controlled character. In the free state it jumps on the "Right" button or
 * Space and otherwise tilts the body with the joystick, whose horizontal amount also sets how
 * sideways the next jump goes. Losing the last balloon resets the player and sets the game to End,
 * which the base class turns into the preparing state for each character. rxRotating is raised on
 * each jump and cleared by a throttle 0.5 s after the last raise.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using UniRx;
using UniRx.Triggers;

public class Player : CharacterBase
{
	[Inject] readonly Pool _Factory;
	[Inject(Id = AudioPlayers.Sound)] readonly AudioPlayer _SoundPlayer;

	public class Pool : MonoMemoryPool<CharacterData, Player>
	{
		/// <summary>
		/// Holds the most recently created player.
		/// </summary>
		public Player player;
		protected override void OnCreated(Player item)
		{
			base.OnCreated(item);
			player = item;
		}
		protected override void Reinitialize(CharacterData data, Player player)
		{
			player._Data = data;
			player.Reinitialize();
		}
	}

	public class State_Free_Player : State_Free_Base
	{
		Player _player;
		public State_Free_Player(CharacterBase characterBase)
		{
			Owner = characterBase;
			_player = characterBase as Player;
		}

		public override void UpdateState()
		{
			Plan_3();
		}

		private void Plan_1()
		{
			if(Input.GetMouseButtonDown(0))
			{
				Owner.FacingRight(Input.mousePosition.x > Screen.width / 2);
				_player.rxRotating.Value = true;
				Owner.SetState(Owner.state_Jumping);
			}
			else
			{
				Owner.RotateBody();
			}
		}

		private void Plan_2()
		{
			if(ETCInput.GetButtonDown("Left"))
			{
				_player.rxRotating.Value = true;
				Owner.FacingRight(false);
				Owner.SetState(Owner.state_Jumping);
			}
			else if(ETCInput.GetButtonDown("Right"))
			{
				_player.rxRotating.Value = true;
				Owner.FacingRight(true);
				Owner.SetState(Owner.state_Jumping);
			}
			else
			{
				Owner.RotateBody();
			}
		}

		private void Plan_3()
		{
			// A jump keeps the current facing, which the joystick handling in RotatePlan sets.
			if(ETCInput.GetButtonDown("Right") || Input.GetKeyDown(KeyCode.Space))
			{
				_player.rxRotating.Value = true;
				Owner.SetState(Owner.state_Jumping);
			}
			else
			{
				Owner.RotateBody();
			}
		}

	}

	public class State_Dead_Player : State_Dead_Base
	{
		public State_Dead_Player(CharacterBase characterBase) : base(characterBase)
		{
			Owner = characterBase;
		}

		/// <summary>
		/// Unlike the base dead state, there is no respawn wait: after 0.8 s the player is reset
		/// and the round ends.
		/// </summary>
		public override IEnumerator EnterState()
		{
			Owner.coll_body.gameObject.layer = (int)Layer.Field_Only;
			Owner.PlayAudio(AudioClipEnum.BeHit);
			Owner.anim_body.SetColor(new Color(1f, 1f, 1f, 0.4f));
			yield return new WaitForSeconds(0.8f);
			Owner.Reinitialize();
			Owner._Game.rxState.Value = GameState.End;
		}
	}

	UniRx.ReactiveProperty<bool> rxRotating = new UniRx.ReactiveProperty<bool>();

	public override MicroState<CharacterBase> State_Free => state_Free ?? (state_Free = new State_Free_Player(this));
	public override MicroState<CharacterBase> State_Dead => state_Dead ?? (state_Dead = new State_Dead_Player(this));

	protected override void Init()
	{
		// Throttle fires 0.5 s after the last true value, so repeated jumps keep rxRotating true
		// until input pauses.
		rxRotating
			.Where(v => v)
			.Throttle(System.TimeSpan.FromSeconds(0.5))
			.Subscribe(_ => rxRotating.Value = false);

		text_Name.color = new Color(88f / 255f, 1f, 0f);
	}

	public override void Despawn()
	{
		_Factory.Despawn(this);
	}

	public override void RotatePlan()
	{
		Plan_3();
	}

	private void Plan_1()
	{
		if(Input.touchCount > 0 || Input.GetMouseButton(0))
		{
			rxRotating.Value = true;
		}

		if(rxRotating.Value)
		{
			tran_body.Rotate(0f, 0f, -1.5f * DirX * rotateSpeed * Time.deltaTime);
		}
	}

	private void Plan_2()
	{
		float h = ETCInput.GetAxis("Horizontal");
		float v = ETCInput.GetAxis("Vertical");
		if(h != 0f || v != 0f)
		{
			Vector3 dir = new Vector3(h, v, 0f);
			tran_body.up = Vector3.Lerp(tran_body.up, dir, 1f);
		}
	}

	private void Plan_3()
	{
		float h = ETCInput.GetAxis("Horizontal");
		float v = ETCInput.GetAxis("Vertical");
		// An |h| of 0..1 gives a VelocityX of 0.15..0.35, so full tilt gives a jump of (0.35,
		// 0.65) times velocityScale. It only updates while out of water, because RotateBody skips
		// RotatePlan there.
		this.VelocityX = Mathf.Abs(h);
		
		if(h != 0f || v != 0f)
		{
			Vector3 dir = new Vector3(h, v, 0f);
			// The body turns 40% of the way toward the stick each frame. With h at 0 and v
			// nonzero, h > 0 is false, so the player faces left.
			tran_body.up = Vector3.Lerp(tran_body.up, dir.normalized, 0.4f);
			FacingRight(h > 0f);
		}
	}

	/// <summary>
	/// Gives the same impulse as the base Jump, without the Fly sound.
	/// </summary>
	public override void Jump()
	{
		anim_body.Play();
		rb.velocity = velocityScale * new Vector2(DirX * VelocityX, this.VelocityY);
	}

	public override void PlayAudio(AudioClipEnum clip)
	{
		_SoundPlayer.Play(clip);
	}
}
