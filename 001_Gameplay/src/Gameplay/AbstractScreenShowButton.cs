/*
 * Button base that opens the screen named by the subclass's ScreenId, jumping straight to a given
 * page through the scene controller.
 */
using Zenject;

namespace Gameplay
{
    public abstract class AbstractScreenShowButton : AbstractButton
    {
        [Inject]
        private readonly GameplaySceneController _sceneController;

        public abstract ScreenId ScreenId { get; }

        #region AbstractScreenShowButton

        protected void ShowScreenWithPage(int pageId)
        {
            // pageId is passed through unchanged, so callers cast their page enum to int.
            _sceneController.ShowScreen(ScreenId, pageId);
        }

        #endregion
    }
}
