/*
 * Button that closes the screen by calling HideScreen on the gameplay scene controller.
 */
using Zenject;

namespace Gameplay
{
    public class ScreenCloseButton : AbstractButton
    {
        [Inject] private readonly GameplaySceneController _sceneController;
        
        protected override void ButtonAction()
        {
            _sceneController.HideScreen();
        }
    }
}
