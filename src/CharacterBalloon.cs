/*
 * Handles one balloon attached to a character. SetActive(false) pops it: the collider turns off,
 * the sprite changes to the bang sprite, a shake tween plays and a 40 s timer starts. Update
 * counts that timer down, shows the plain sprite at small size once 20 s remain, re-enables the
 * balloon at 0 and then calls the reboot listener.
 */
using UnityEngine;

public class CharacterBalloon : MonoBehaviour
{
	[Header (" [ --- ] Component")]
	public Sprite sp_bang;
	SpriteRenderer render;
	Collider2D coll;
	
	float timer;
	readonly float coldDown = 40f;

	public bool isON = true;
	System.Action onReboot;
	Sprite sp_balloon;

	// Use this for initialization
	void Awake ()
	{
		render = GetComponent<SpriteRenderer>();
		coll = GetComponent<Collider2D>();
		sp_balloon = render.sprite;
	}
	
	// Update is called once per frame
	void Update () {
		if(timer > 0f)
		{
			// countdown
			timer -= Time.deltaTime;

			// For example, a balloon popped at time 0 shows the small plain sprite at 20 s and is
			// live again at 40 s.
			if(timer <= 20f && render.sprite == sp_bang)
			{
				// change to normal ballon
				render.sprite = sp_balloon;
				transform.localScale = 0.4f * Vector3.one;
			}
		}

		if(timer <= 0f && !isON)
		{
			SetActive(true);
			// The listener fires only on this timed recovery, not when SetActive(true) is called
			// directly.
			if(onReboot != null) onReboot();
		}
	}

	public void SetRebootListener(System.Action call)
	{
		this.onReboot = call;
	}

	public void SetActive(bool value)
	{
		if(value)
		{
			coll.enabled = true;
			isON = true;
			timer = 0f;
			render.sprite = sp_balloon;
			LeanTween.cancel(gameObject);
			transform.localScale = Vector3.one;
		}
		else
		{
			coll.enabled = false;
			isON = false;
			timer = coldDown;
			render.sprite = sp_bang;

			AnimateObj(gameObject);
		}
	}

	private void AnimateObj(GameObject go)
	{
		LeanTween.scale(go, Vector3.one, 0.6f).setFrom(Vector3.one * 0.1f).setEase(LeanTweenType.easeShake).setLoopPingPong(1);
	}
}
