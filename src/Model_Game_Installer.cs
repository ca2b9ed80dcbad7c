/*
 * Binds one shared Model_Game, including its IDisposable interface, so the container disposes it.
 */
using UnityEngine;
using Zenject;

[CreateAssetMenu(fileName = "Model_Game_Installer", menuName = "Installers/Model_Game_Installer")]
public class Model_Game_Installer : ScriptableObjectInstaller<Model_Game_Installer>
{
    public override void InstallBindings()
    {
        Container.BindInterfacesAndSelfTo<Model_Game>().AsSingle();
    }
}
