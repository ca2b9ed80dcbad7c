/*
 * Registers the star and balloon memory pools with Zenject for injection into characters, boats
 * and balloons. Each pool is pre-filled with the configured count of prefab instances, grouped
 * under its own parent transform.
 */
using UnityEngine;
using Zenject;

public class PropInstaller : MonoInstaller<PropInstaller>
{
	[System.Serializable]
	public class Settings
	{
		public GameObject prefab_Star;
		public int starCount;

		public GameObject prefab_Ballon;
		public int ballonCount;
	}
	public Settings _settings;

	public override void InstallBindings()
	{
		Container.BindMemoryPool<Star, Star.Pool>().WithInitialSize(_settings.starCount).FromComponentInNewPrefab(_settings.prefab_Star).UnderTransformGroup("_Stars");
		Container.BindMemoryPool<Balloon, Balloon.Pool>().WithInitialSize(_settings.ballonCount).FromComponentInNewPrefab(_settings.prefab_Ballon).UnderTransformGroup("_Ballons");
	}
}
