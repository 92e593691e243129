/*
 * Builds the single salary popup tutorial step, 41. It reveals the popup window and points at the
 * get button, with the pointer half a unit below the button. The step comes from the factory's
 * GetNewSalaryGet.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tutorial
{
    public class TutorialManagerSalaryPopup : AbstractTutorialManager
    {
        #region SerializeFields

        [SerializeField] private GameObject _popupWindow;
        [SerializeField] private tk2dUIItem _getButton;

        #endregion

        protected override List<AbstractTutorialStep> GetSteps()
        {
            return new List<AbstractTutorialStep>
            {
                _factory.GetNewSalaryGet
                (
                    stepId: 41,
                    visibleObjects: new List<GameObject> {_popupWindow},
                    clickItem: _getButton,
                    positionGetter: () => _getButton.transform.position + new Vector3(0f, -0.5f, 0f),
                    offset: Vector3.down
                )
            };
        }
    }
}
