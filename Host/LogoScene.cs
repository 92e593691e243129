// The Logo scene: the start-up screen that LogoAutoLoader runs.
using Store;

namespace Host
{
    public static partial class Scenes
    {
        private static void BuildLogo(SceneBuilder scene)
        {
            var logo = scene.Root("Logo");
            Host.Build.Add<LogoAutoLoader>(logo);
            // two back presses within a second close the app
            Host.Build.Add<AppCloseButton>(logo);
            scene.Music("music_main");
        }
    }
}
