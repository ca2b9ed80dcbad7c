/*
 * Scene installer for a match. It binds the two AudioPlayers under the music and sound IDs and
 * builds pooled Players and Enemies from prefabs. It also registers GameManager as a single
 * instance with the Settings, exposing its interfaces so Zenject calls its Initialize and Dispose.
 */
using UnityEngine;
using Zenject;

public class GameInstaller : MonoInstaller<GameInstaller>
{
    public Settings _settings;



    public override void InstallBindings()
    {
        Container.Bind<AudioPlayer>().WithId(AudioPlayers.Music).FromInstance(_settings.musicPlayer);
        Container.Bind<AudioPlayer>().WithId(AudioPlayers.Sound).FromInstance(_settings.soundPlayer);
        Container.BindMemoryPool<Player, Player.Pool>().WithInitialSize(1).FromComponentInNewPrefab(_settings.prefab_Player).UnderTransformGroup("_Players");
        // The enemy pool's initial size is enemyCount, which GameManager reads as NumTotal to
        // decide how many enemy records to create.
        Container.BindMemoryPool<Enemy, Enemy.Pool>().WithInitialSize(_settings.enemyCount).FromComponentInNewPrefab(_settings.prefab_Enemy).UnderTransformGroup("_Enemys");
        Container.BindInterfacesAndSelfTo<GameManager>().AsSingle().WithArguments(_settings);
    }




    [System.Serializable]
    public class Settings
    {
        public AudioPlayer musicPlayer;
        public AudioPlayer soundPlayer;
        /// <summary>
        /// Round length in seconds, counted down by GameManager.
        /// </summary>
        public int time = 180;
        public GameObject prefab_Player;
        public GameObject prefab_Enemy;
        public int enemyCount;
    }
}
