// Stand-in for Zenject: installers and the SceneContext that runs them for a scene.
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    public class MonoInstaller : MonoBehaviour
    {
        protected internal DiContainer Container;

        public virtual void InstallBindings()
        {
        }
    }

    public class MonoInstaller<TDerived> : MonoInstaller
    {
    }

    public class ScriptableObjectInstaller : ScriptableObject
    {
        protected internal DiContainer Container;

        public virtual void InstallBindings()
        {
        }
    }

    public class ScriptableObjectInstaller<TDerived> : ScriptableObjectInstaller
    {
    }

    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();
        public List<ScriptableObjectInstaller> ScriptableObjectInstallers = new List<ScriptableObjectInstaller>();

        public DiContainer Container { get; } = new DiContainer();

        /// <summary>
        /// Nothing calls Run on its own here, unlike Zenject, whose SceneContext installs and
        /// injects from its own Awake.
        /// </summary>
        public void Run()
        {
            foreach (var installer in ScriptableObjectInstallers)
            {
                installer.Container = Container;
                installer.InstallBindings();
            }
            foreach (var installer in Installers)
            {
                installer.Container = Container;
                installer.InstallBindings();
            }
            foreach (var mb in FindObjectsOfType<MonoBehaviour>(true))
                if (!(mb is MonoInstaller || mb is SceneContext))
                    Container.Inject(mb);
            Host.Wake();
            Container.Initialize();
        }

        void OnDestroy() => Container.Dispose();
    }
}
