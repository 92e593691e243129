/*
 * Simple action panel that always reports the available state.
 */
namespace Gameplay
{
    public class FastWorkActionPanel : AbstractSimpleActionPanel
    {
        protected override ScreenPanelState GetCurrentPanelState ()
        {
            return ScreenPanelState.Available;
        }
    }
}
