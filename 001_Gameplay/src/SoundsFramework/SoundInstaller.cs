/*
 * Binds the saved sound settings (as its interfaces and itself) and the sound manager as single
 * instances, the manager on a new GameObject. It can also apply the iOS mute-switch override.
 */
using Zenject;

namespace SoundsFramework
{
    public class SoundInstaller : InstallerBase
    {
        public static void Install(DiContainer container, bool iosIgnoreMuteButton)
        {
            container.Instantiate<SoundInstaller>().InstallBindings();

            if (iosIgnoreMuteButton)
            {
                IOSIgnoreMuteButton.SetIgnoreMuteButton();
            }
        }

        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<SoundSavedSettings>().AsSingle();
            Container.Bind<SoundManager>().FromNewComponentOnNewGameObject().AsSingle();
        }
    }
}
