/*
 * Binds one Model_Inventory built from the inspector settings. These hold a single price for every
 * avatar and the list of avatar names, and the order of that list fixes their IDs.
 */
using UnityEngine;
using Zenject;

[CreateAssetMenu(fileName = "Model_Inventory_Installer", menuName = "Installers/Model_Inventory_Installer")]
public class Model_Inventory_Installer : ScriptableObjectInstaller<Model_Inventory_Installer>
{
    public Settings settings;


    public override void InstallBindings()
    {
        Container.Bind<Model_Inventory>().AsSingle().WithArguments(settings);
    }





    [System.Serializable]
    public class Settings
    {
        public int price;
        public string[] inventory_Avatars;
       
    }
}
