using UnityEngine;
using Zenject;

public class CharacterHUD : MonoBehaviour {
	/// <summary>
	/// Set in Awake; if several exist, the last one to wake wins.
	/// </summary>
	public static CharacterHUD instance;

	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}
	
	void Start ()
	{
	}
	// Update is called once per frame
	void Update () {
		
	}
}
