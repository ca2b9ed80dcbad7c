/*
 * Binds one AdManager for the project; creating it initializes the advertising service.
 */
using UnityEngine;
using Zenject;

[CreateAssetMenu(fileName = "Project_Installer", menuName = "Installers/Project_Installer")]
public class Project_Installer : ScriptableObjectInstaller<Project_Installer>
{
    public override void InstallBindings()
    {
        Container.Bind<AdManager>().AsSingle();
    }
}
