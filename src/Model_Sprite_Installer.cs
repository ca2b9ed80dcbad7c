/*
 * Holds the character, prop and avatar atlases and binds Model_Sprite with this installer as its
 * settings. The binding is made both as IInitializable, so Initialize builds the atlases, and as
 * Model_Sprite itself, for injection.
 */
using UnityEngine;
using UnityEngine.U2D;
using Zenject;

[CreateAssetMenu(fileName = "Model_Sprite_Installer", menuName = "Installers/Model_Sprite_Installer")]
public class Model_Sprite_Installer : ScriptableObjectInstaller<Model_Sprite_Installer>
{
    public SpriteAtlas characterAtlas;
    public SpriteAtlas propAtlas;
    public SpriteAtlas avatarAtlas;





    public override void InstallBindings()
    {
        Container.Bind<IInitializable>().To<Model_Sprite>().AsSingle().WithArguments(this);

        Container.Bind<Model_Sprite>().AsSingle().WithArguments(this);


    }
}
