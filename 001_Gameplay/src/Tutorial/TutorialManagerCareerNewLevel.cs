/*
 * Tutorial for the career new-level popup, defining one click step (id 21) on the work button.
 */
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

namespace Tutorial
{
    public class TutorialManagerCareerNewLevel : AbstractTutorialManager
    {
        [SerializeField] private GameObject _popupGameObject;
        [SerializeField] private tk2dUIItem _workButton;

        protected override List<AbstractTutorialStep> GetSteps()
        {
            return new List<AbstractTutorialStep>
            {
                _factory.GetNewClickButtonStep(21, new List<GameObject> { _popupGameObject }, null, null, _workButton, () => _workButton.transform.position + new Vector3(0.0f, -0.5f, 0.0f), Vector3.down)
            };
        }
    }
}
