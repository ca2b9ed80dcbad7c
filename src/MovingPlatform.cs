/*
 * Moves a platform through its target points in turn during Play, starting from a randomly chosen
 * target.
 */
using UnityEngine;
using Zenject;

public class MovingPlatform : MonoBehaviour {
	[Inject] readonly Model_Game _Game;

	int index;
	public float speed = 1f;
	public Vector3[] targets = new Vector3[2];

	// Use this for initialization
	void Start () {
		if(targets.Length < 2) return;
		// Disables itself when the first two targets are within about 0.32 units of each other (a
		// squared distance of 0.1).
		this.enabled &= Vector3.SqrMagnitude(targets[0] - targets[1]) > 0.1f;
		index = UnityEngine.Random.Range(0, targets.Length);
	}
	
	void Update () {
		if(_Game.rxState.Value != GameState.Play)
			return;

		// Within 0.1 units of the target (squared 0.01) it switches to the next one, wrapping to
		// the first after the last.
		if(Vector3.SqrMagnitude(this.transform.position - targets[index]) > 0.01f)
		{
			Vector3 next = Vector3.MoveTowards(this.transform.position, targets[index], speed * Time.deltaTime);
			this.transform.position = next;
		}
		else
		{
			index = (index + 1) % targets.Length;
		}
	}

	void OnDrawGizmos()
	{
		// Only the first two targets are drawn.
		if(targets.Length < 2) return;
		Gizmos.DrawWireSphere(targets[0], 0.2f);
		Gizmos.DrawWireSphere(targets[1], 0.2f);
		Gizmos.DrawLine(targets[0], targets[1]);
	}
}
