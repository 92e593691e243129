/*
 * Career-screen tutorial covering step ids 3 to 12. Text explanations alternate with click or
 * complete-action steps on the first three career panels, plus the energy and age views. Each step
 * lists objects to highlight, optional enter and exit actions, and a hand target computed from a
 * panel's current position. Steps are built lazily after the manager's start delay, so panels are
 * read at that time.
 */
using System.Collections.Generic;
using DG.Tweening;
using Gameplay;
using UnityEngine;

namespace Tutorial
{
    public class TutorialManagerCareerScreen : AbstractTutorialManager
    {
        [SerializeField] private GameObject _energyCurrencyView;
        [SerializeField] private GameObject _ageView;
        [SerializeField] private Transform _ageLabel;
        [SerializeField] private AbstractUserActivityPage _careerPage;

        protected override List<AbstractTutorialStep> GetSteps()
        {
            // Needs at least three panels on _careerPage when the steps are first built.
            var panel0 = _careerPage.Panels[0];
            var panel1 = _careerPage.Panels[1];
            var panel2 = _careerPage.Panels[2];
            return new List<AbstractTutorialStep>
            {
                _factory.GetNewTextStep(3, new List<GameObject>{panel0.gameObject}, null, null, -6.0f, _localizationController.GetText(@"Tutorial.Gameplay.3")),
                _factory.GetNewClickButtonStep(4, null, null, null, panel0.UiItem, () => panel0.transform.position + new Vector3(3.0f, -1.2f, 0.0f), Vector3.down),
                _factory.GetNewTextStep(5, new List<GameObject>{panel0.gameObject, _energyCurrencyView}, null, null, -6.0f, _localizationController.GetText(@"Tutorial.Gameplay.5")),
                _factory.GetCompleteCareerActionStep(6, new List<GameObject>{_energyCurrencyView}, null, null, panel0.UiItem, () => panel0.transform.position + new Vector3(3.0f, -1.2f, 0.0f), Vector3.down),
                _factory.GetNewTextStep(7, new List<GameObject>{panel0.gameObject, panel1.gameObject}, null, null, 3.5f, _localizationController.GetText(@"Tutorial.Gameplay.7")),
                _factory.GetNewClickButtonStep(8, new List<GameObject>{panel0.gameObject}, null, null, panel1.UiItem, () => panel1.transform.position + new Vector3(3.0f, -1.2f, 0.0f), Vector3.down),
                _factory.GetNewTextStep(9, new List<GameObject>{panel0.gameObject, panel1.gameObject, _ageView}, () => { _ageLabel.DOScale(Vector3.one * 1.2f, 0.4f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear); }, () => { _ageLabel.DOKill(); _ageLabel.DOScale(Vector3.one, 0.2f); }, 3.5f, _localizationController.GetText(@"Tutorial.Gameplay.9")),
                _factory.GetCompleteCareerActionStep(10, new List<GameObject>{panel0.gameObject, panel1.gameObject, _ageView}, null, null, panel1.UiItem, () => panel1.transform.position + new Vector3(3.0f, -1.2f, 0.0f), Vector3.down),
                _factory.GetNewTextStep(11, new List<GameObject>{panel0.gameObject, panel1.gameObject, panel2.gameObject}, () => _careerPage.SetScrollableAreaPos(1.0f, 0.5f), null, 4.5f, _localizationController.GetText(@"Tutorial.Gameplay.11")),
                _factory.GetNewClickButtonStep(12, new List<GameObject>{panel0.gameObject, panel1.gameObject, panel2.gameObject}, null, null, panel2.UiItem, () => panel2.transform.position + new Vector3(3.0f, 0.0f, 0.0f), Vector3.down),
            };
        }
    }
}
