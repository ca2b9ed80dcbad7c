/*
 * Lobby scene installer: binds the music and sound AudioPlayers by ID and registers LobbyManager
 * as a single instance. Its interfaces are exposed so Zenject calls Initialize and Dispose.
 */
using UnityEngine;
using Zenject;

public class LobbyInstaller : MonoInstaller<LobbyInstaller>
{
    public Settings _settings;



    public override void InstallBindings()
    {
        Container.Bind<AudioPlayer>().WithId(AudioPlayers.Music).FromInstance(_settings.musicPlayer);
        Container.Bind<AudioPlayer>().WithId(AudioPlayers.Sound).FromInstance(_settings.soundPlayer);
        Container.BindInterfacesAndSelfTo<LobbyManager>().AsSingle();
    }





    [System.Serializable]
    public class Settings
    {
        public AudioPlayer musicPlayer;
        public AudioPlayer soundPlayer;
    }
}
