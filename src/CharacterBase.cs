/*
 * Provides the behaviour shared by player and AI characters through a small state machine
 * (preparing, free, jumping, dizzy, dead). That state machine receives each frame update and every
 * body collision, and the game state moves it into free or preparing. A balloon trigger costs the
 * owner a balloon and stars and rewards the attacker, and losing the last balloon runs the dead
 * state, which respawns the character. Score changes drive throttled UI, body size and a delta
 * label, and standing in water drains stars on each game tick. Subclasses supply the free and dead
 * states, rotation, audio and Init, which Start calls first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using UniRx;
using UniRx.Triggers;
using System;


public abstract class CharacterBase : MonoBehaviour, IMicroState<CharacterBase>
{
	[Inject] readonly Model_Sprite _Sprite;
	[Inject] public readonly Model_Game _Game;
	[Inject] readonly Star.Pool _Factory_Star;
	[Inject] readonly Balloon.Pool _Factory_Balloon;

	// Data

	public CharacterData _Data;
	/// <summary>
	/// Counts the balloons still up; Reinitialize resets it from the array length, and reaching 0
	/// sends the character to the dead state.
	/// </summary>
	protected int balloonCount;
	public bool isInWater;


	// ----------------

	#region Component

	[Header (" [ --- ] Settings")]
	public bool isFacingRight;
	public float rotateSpeed;

	[Header (" [ --- ] Component")]
	public Rigidbody2D rb;

	public Text text_Name;
	public Text text_Score;
	public Text text_DeltaScore;
	public Image icon_First;
	public Image icon_Dizzy;
	public Image icon_Shield;

	public SpriteAnimator anim_body;
	public Collider2D coll_body;
	public Transform tran_body;
	public CharacterBalloon[] balloons;
	#endregion


	private float velocityX = 0.15f;
	public float velocityScale = 1f;
	public float VelocityX {
		get {
			return velocityX;
		}
		set {
			// The setter maps an input of 0..1 to 0.15..0.35, so VelocityY falls from 0.85 to
			// 0.65; an input of 0.5 gives 0.25 and 0.75.
			velocityX = 0.15f + value * 0.2f;
		}
	}
	/// <summary>
	/// The horizontal and vertical parts always sum to 1 before velocityScale is applied.
	/// </summary>
	public float VelocityY { get { return 1f - VelocityX; } }
	public int DirX { get { return isFacingRight ? 1 : -1; } }


	#region State
	protected State_Preparing state_Preparing;
	protected MicroState<CharacterBase> state_Free;
	public State_Jumping state_Jumping;
	public State_Dizzy state_Dizzy;
	protected MicroState<CharacterBase> state_Dead;

	public MicroState<CharacterBase> CurState { get; set; }
	public abstract MicroState<CharacterBase> State_Free { get; }
	public abstract MicroState<CharacterBase> State_Dead { get; }

	public class State_Preparing : MicroState<CharacterBase>
	{
		public State_Preparing(CharacterBase characterBase)
		{
			Owner = characterBase;
		}

		/// <summary>
		/// Freezes the body as kinematic with zero velocity and shows an empty dizzy icon;
		/// ExitState makes the body dynamic again.
		/// </summary>
		public override IEnumerator EnterState()
		{
			Owner.icon_Dizzy.fillAmount = 0f;
			Owner.icon_Dizzy.gameObject.SetActive(true);

			Owner.rb.velocity = Vector2.zero;
			Owner.rb.bodyType = RigidbodyType2D.Kinematic;
			yield return null;
		}

		public override void ExitState()
		{
			Owner.rb.bodyType = RigidbodyType2D.Dynamic;
		}
	}

	public class State_Free_Base : MicroState<CharacterBase>
	{
		/// <summary>
		/// This constructor does not set Owner, so subclasses must assign it themselves before any
		/// collision is handled.
		/// </summary>
		public State_Free_Base() { }

		/// <summary>
		/// A KnockOut hit stops the character and stuns it, a Star goes back to its pool for one
		/// point, and a floating balloon is consumed to restore one popped balloon.
		/// </summary>
		public override void OnCollisionEnter2D(Collision2D collision)
		{
			if(collision.gameObject.tag == "KnockOut")
			{
				Owner.rb.velocity = Vector2.zero;
				Owner.SetState(Owner.state_Dizzy);
			}
			else if(collision.gameObject.tag == "Star")
			{
				Star star = collision.transform.GetComponent<Star>();
				Owner._Factory_Star.Despawn(star);
				Owner._Data.rxScore.Value++;

			}
			else if(collision.gameObject.tag == "Ballon")
			{
				Balloon bg = collision.transform.GetComponentInParent<Balloon>();
				Owner._Factory_Balloon.Despawn(bg);
				Owner.AddBallon();
			}
		}

		public override void OnTriggerEnter2D(Collider2D other, Action callback)
		{
			// Running the callback lets a balloon pop go ahead in this state.
			callback();
		}
	}

	public class State_Jumping : MicroState<CharacterBase>
	{
		private WaitForSeconds waiter;
		public State_Jumping(CharacterBase characterBase)
		{
			Owner = characterBase;
			// The wait is fixed when the state is built: the sprite loop length at that moment
			// plus 0.25 s.
			waiter = new WaitForSeconds(Owner.anim_body.loopTime + 0.25f);
		}

		/// <summary>
		/// Applies the jump impulse, waits out the jump and then returns to the free state;
		/// UpdateState keeps rotating the body meanwhile.
		/// </summary>
		public override IEnumerator EnterState()
		{
			Owner.Jump();
			yield return waiter;
			Owner.SetState(Owner.State_Free);
		}

		public override void UpdateState()
		{
			Owner.RotateBody();
		}

		/// <summary>
		/// Uses the same pickup and knock-out rules as the free state, so collecting still works
		/// mid-jump.
		/// </summary>
		public override void OnCollisionEnter2D(Collision2D collision)
		{
			if(collision.gameObject.tag == "KnockOut")
			{
				Owner.rb.velocity = Vector2.zero;
				Owner.SetState(Owner.state_Dizzy);
			}
			else if(collision.gameObject.tag == "Star")
			{
				Star star = collision.transform.GetComponent<Star>();
				Owner._Factory_Star.Despawn(star);
				Owner._Data.rxScore.Value++;
				
			}
			else if(collision.gameObject.tag == "Ballon")
			{
				Balloon bg = collision.transform.GetComponentInParent<Balloon>();
				Owner._Factory_Balloon.Despawn(bg);
				Owner.AddBallon();
			}
		}

		public override void OnTriggerEnter2D(Collider2D other, Action callback)
		{
			callback();
		}
	}

	public class State_Dizzy : MicroState<CharacterBase>
	{
		private float timer;
		private readonly float maxTime = 2f;

		public State_Dizzy(CharacterBase characterBase)
		{
			Owner = characterBase;
		}

		/// <summary>
		/// Fades the body and counts 2 s down while draining the icon, so 1 s left shows half, then
		/// returns to the free state.
		/// </summary>
		public override IEnumerator EnterState()
		{
			Owner.anim_body.SetColor(new Color(1f, 1f, 1f, 0.4f));
			// Field_Only is used while dizzy and Character is restored in ExitState. The dead state and
			// Rebirth use the same pair, so change them together.
			Owner.coll_body.gameObject.layer = (int)Layer.Field_Only;
			Owner.PlayAudio(AudioClipEnum.BeHit);
			timer = maxTime;
			while(timer > 0f)
			{
				Owner.icon_Dizzy.fillAmount = timer / maxTime;
				timer -= Time.deltaTime;
				yield return null;
			}
			Owner.SetState(Owner.State_Free);
		}

		/// <summary>
		/// Further knock-outs while dizzy only replay the hit sound and stop the body; they do not
		/// restart the timer.
		/// </summary>
		public override void OnCollisionEnter2D(Collision2D collision)
		{
			if(collision.gameObject.tag == "KnockOut")
			{
				Owner.PlayAudio(AudioClipEnum.BeHit);
				Owner.rb.velocity = Vector2.zero;
			}
		}

		public override void ExitState()
		{
			Owner.anim_body.SetColor(Color.white);
			Owner.icon_Dizzy.fillAmount = 0f;
			Owner.coll_body.gameObject.layer = (int)Layer.Character;
		}
	}

	public class State_Dead_Base : MicroState<CharacterBase>
	{
		public State_Dead_Base(CharacterBase characterBase)
		{
			Owner = characterBase;
		}

		/// <summary>
		/// After 3 s faded, the shield shows and Reinitialize moves the character with fresh
		/// balloons; 3 s later Rebirth restores the layer, physics and control.
		/// </summary>
		public override IEnumerator EnterState()
		{
			Owner.coll_body.gameObject.layer = (int)Layer.Field_Only;
			Owner.PlayAudio(AudioClipEnum.BeHit);
			Owner.anim_body.SetColor(new Color(1f, 1f, 1f, 0.4f));
			yield return new WaitForSeconds(3f);
			Owner.icon_Shield.gameObject.SetActive(true);
			Owner.Reinitialize();
			yield return new WaitForSeconds(3f);
			Owner.Rebirth();
		}
	}

	#endregion


	private void Start()
	{
		// Init runs before the states are built and before the name label is filled.
		Init();

		text_Name.text = _Data.name;

		// init State

		state_Preparing = new State_Preparing(this);
		// The constructor reads anim_body.loopTime here, so the jump wait uses the value available
		// at this point.
		state_Jumping = new State_Jumping(this);
		state_Dizzy = new State_Dizzy(this);

		// Characters begin frozen until the game reports Start.
		this.SetState(state_Preparing);

		anim_body.SetAnimation(_Sprite.Character.GetAnimation(_Data.animName));

		// Start releases the character into its free state and End freezes it again; any other
		// game state leaves the current state unchanged.
		_Game.rxState.Subscribe(v => {
			switch(v)
			{
				case GameState.Start:
					this.SetState(State_Free);
					break;
				case GameState.End:
					this.SetState(state_Preparing);
					break;
			}
		});

		// Throttle emits only after the score has stayed unchanged for 500 ms, so a burst of
		// pickups updates the label once.
		var scoreDelayed = _Data.rxScore.Throttle(TimeSpan.FromMilliseconds(500)).ToReactiveProperty();
		scoreDelayed
			.Subscribe(v => {
				text_Score.text = v.ToString();
				AnimateObj(text_Score.gameObject);
				// Body size grows linearly with the settled score up to triple: a score of 75
				// gives 2x, and 150 or more gives 3x.
				tran_body.localScale = (1f + 2f * Mathf.Clamp01(v / 150f)) * Vector3.one;

				PlayAudio(AudioClipEnum.EatStar2);
				text_DeltaScore.text = string.Empty;
			})
			.AddTo(this.gameObject);

		// Takes the difference between the live score and the last settled one. For example,
		// settled 10 and live 13 shows "+3" in yellow until the throttled update clears it.
		var deltaScore = _Data.rxScore
			.Select(x => x - scoreDelayed.Value);

		deltaScore.Subscribe(v => {
			if(v > 0)
			{
				text_DeltaScore.color = Color.yellow;
				text_DeltaScore.text = "+" + v;
			}
			else if(v < 0)
			{
				text_DeltaScore.color = Color.white;
				text_DeltaScore.text = v.ToString();
			}
			else{
				text_DeltaScore.text = string.Empty;
				return;
			}
			AnimateObj(text_DeltaScore.gameObject);
			
		});

		// Body collisions go to whichever state is current, so each state decides what a hit
		// means.
		this.coll_body.OnCollisionEnter2DAsObservable()
			.Subscribe(v => 
			{
				CurState.OnCollisionEnter2D(v);
			});

		//balloons
		foreach (var balloon in balloons)
		{
			// Counts the balloon back only when it recovers on its own timer.
			balloon.SetRebootListener(() => {
				balloonCount++;
			});

			balloon.OnTriggerEnter2DAsObservable()
				.Subscribe(v => 
				{
					// The current state decides, by running the callback or not, whether the pop
					// happens.
					CurState.OnTriggerEnter2D(v, () => {
						PlayAudio(AudioClipEnum.Paa);
						CharacterBase characterBase = v.GetComponentInParent<CharacterBase>();
						if(characterBase != null)
						{
							// The character whose collider hit the balloon gains 20% of this
							// character's score, at least 5: a score of 40 gives 8 and a score of
							// 10 gives 5. This runs before LoseStars lowers the score.
							characterBase._Data.rxScore.Value += Mathf.Max(5, (int)(0.2f * _Data.rxScore.Value));
						}

						balloon.SetActive(false);
						balloonCount--;

						// With balloons left, the character drops 20% of its score as stars and is
						// stunned; with none left, it dies.
						if(balloonCount > 0)
						{
							LoseStars((int)(0.2f * _Data.rxScore.Value));
							this.SetState(state_Dizzy);
						}
						else{
							this.SetState(State_Dead);
						}
					});
				});
		}

		// Each rxTime emission while in water drains 20% of the score plus one, truncated: a score
		// of 12 loses 3, and a score of 0 loses nothing.
		this._Game.rxTime
			.Where(_ => isInWater)
			.Subscribe(_ => LoseStars((int)(0.2f * _Data.rxScore.Value + 1f)));

	}

	private void Update()
	{
		// Start assigns CurState, and Unity runs Start before the first Update.
		CurState.UpdateState();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "Water")
		{
			isInWater = true;
			
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if(other.gameObject.tag == "Water")
		{
			isInWater = false;
			
		}
	}



#region Core Function

	protected virtual void Init(){}

	public void Reinitialize()
	{
		// Sets the count directly because SetActive(true) does not call the reboot listeners.
		balloonCount = balloons.Length;
		// Integer Random.Range excludes its maximum, so the respawn point is a whole-number
		// position with x from -16 to 16 and y from -4 to 5.
		transform.position = new Vector3(UnityEngine.Random.Range(-16, 17), UnityEngine.Random.Range(-4, 6), 0f);
		// active balloons
		foreach (var balloon in balloons)
		{
			balloon.SetActive(true);
		}

		
		tran_body.transform.rotation = Quaternion.identity;
		rb.velocity = Vector2.zero;
		// The body stays kinematic until Rebirth, or leaving the preparing state, makes it
		// dynamic.
		rb.bodyType = RigidbodyType2D.Kinematic;
		rb.angularVelocity = 0f;
	}

	public virtual void Despawn()
	{}

#endregion

	public void RotateBody()
	{
		if(isInWater)
		{
			// In water the body eases back upright by 2% of the remaining angle each frame instead
			// of running the subclass rotation.
			tran_body.rotation = Quaternion.Lerp(tran_body.rotation, Quaternion.identity, 0.02f);
		}
		else
		{
			RotatePlan();

			// flip body if up
			if(tran_body.up.y >= 0f && anim_body.FlipX != isFacingRight)
				anim_body.FlipSpriteX(isFacingRight);
			else if(tran_body.up.y < 0f && anim_body.FlipX == isFacingRight)
				anim_body.FlipSpriteX(!isFacingRight);
		}
	}

	public virtual void RotatePlan()
	{}

	public virtual void Jump()
	{
		PlayAudio(AudioClipEnum.Fly);
		anim_body.Play();
		// For example, facing left with default values and velocityScale 1 gives a velocity of
		// (-0.15, 0.85).
		rb.velocity = velocityScale * new Vector2(DirX * VelocityX, VelocityY);
	}

	public virtual void PlayAudio(AudioClipEnum clip)
	{}

	public void FacingRight(bool value)
	{
		isFacingRight = value;
		anim_body.FlipSpriteX(value);
	}

	public void Rebirth()
	{
		// Reapplies the sprite flip for the current facing after the respawn.
		FacingRight(this.isFacingRight);

		isInWater = false;
		icon_Shield.gameObject.SetActive(false);
		coll_body.gameObject.layer = (int)Layer.Character;
		rb.bodyType = RigidbodyType2D.Dynamic;
		anim_body.SetColor(Color.white);
		this.SetState(State_Free);
	}


	public void LoseStars(int num)
	{
		// The loss is capped at the current score, so asking for 7 with a score of 4 removes 4.
		num = Mathf.Min(num, _Data.rxScore.Value);
		if(num == 0) return;

		_Data.rxScore.Value -= num;
		// Half of the lost stars, rounded down, are spawned above the character at half its body
		// scale, so losing 5 drops 2.
		_Factory_Star.SpawnRandomStars(0.5f * tran_body.localScale.x * Vector3.up + transform.position, num / 2);
	}

	/// <summary>
	/// Re-enables the first popped balloon, if there is one; when all balloons are up, the pickup
	/// is consumed with no effect.
	/// </summary>
	public void AddBallon()
	{
		for(int i = 0; i < balloons.Length; i++)
		{
			if( !balloons[i].isON )
			{
				balloonCount++;
				balloons[i].SetActive(true);
				break;
			}
		}
	}

	private void AnimateObj(GameObject go)
	{
		// Grows the object from 20% to full size over 0.6 s with an overshoot.
		LeanTween.scale(go, Vector3.one, 0.6f).setFrom(Vector3.one * 0.2f).setEase(LeanTweenType.easeOutBack);
	}
}
