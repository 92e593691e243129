// The Logo scene: the start-up screen that LogoAutoLoader runs.
using Store;

namespace Host
{
    public static partial class Scenes
    {
        private static void BuildLogo(SceneBuilder scene)
        {
            Host.Build.Add<LogoAutoLoader>(scene.Root("Logo"));
        }
    }
}
