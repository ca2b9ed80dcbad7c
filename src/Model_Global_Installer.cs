/*
 * Binds one Model_Global per container, so all consumers share the same PlayerPrefs-backed
 * settings.
 */
using UnityEngine;
using Zenject;

[CreateAssetMenu(fileName = "Model_Global_Installer", menuName = "Installers/Model_Global_Installer")]
public class Model_Global_Installer : ScriptableObjectInstaller<Model_Global_Installer>
{
    public override void InstallBindings()
    {
        Container.Bind<Model_Global>().AsSingle();
    }
}
