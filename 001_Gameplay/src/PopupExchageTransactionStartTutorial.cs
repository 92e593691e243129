/*
 * Drives the exchange tutorial inside the transaction popup. In tutorial mode, Awake builds five
 * steps numbered 4 to 8 and starts the first. Each time the tutorial controller reports a finished
 * step, that step is dropped from the list and the step numbered one higher is started, so the
 * steps run in id order.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Tutorial;
using UnityEngine;
using Zenject;

public class PopupExchageTransactionStartTutorial : MonoBehaviour
{
    [Inject]
    private readonly MiniGames.Exchange.ExchangeGameController _gameController;
    
    [Inject]
    private readonly Localization.ILocalizationController _localizationController;

    [Inject]
    private readonly TutorialController _tutorialController;
    
    [Inject]
    private readonly TutorialStepFactory _tutorialStepFactory;

    [Inject(Id = "MoneyView")]
    private readonly GameObject _moneyView;

    [SerializeField]
    private tk2dUIItem _maxButtonUiItem;
    
    [SerializeField]
    private GameObject _maxButtonGameObject;

    [SerializeField]
    private tk2dUIItem _okButtonUiItem;
    
    [SerializeField]
    private GameObject _okButtonGameObject;

    [SerializeField]
    private GameObject _deposid;

    private List<AbstractTutorialStep> _tutorialSteps;

    private void OnEnable()
    {
        // The handler is subscribed only while the object is enabled, so step completions reported
        // while it is disabled are not seen here.
        _tutorialController.OnCompleteStep += CompleteStepHandler;
    }

    private void OnDisable()
    {
        _tutorialController.OnCompleteStep -= CompleteStepHandler;
    }

    private void CompleteStepHandler(int stepId)
    {
        // Completing step 4 removes it and starts step 5; completing step 8 empties the list and
        // the chain stops.
        _tutorialSteps.RemoveAll(a => a.StepId == stepId);

        if (_tutorialSteps.IsNullOrEmpty())
            return;

        // If no remaining step carries the next id, nothing further is started.
        var nextStep = _tutorialSteps.FirstOrDefault(a => a.StepId == stepId + 1);
        if (nextStep == null)
            return;
            
        nextStep.StartStep();
    }
    
    void Awake()
    {
        // Outside tutorial mode no steps are built.
        if (!_gameController.IsTutorialMode)
            return;

        _tutorialSteps = new List<AbstractTutorialStep>
        {
            _tutorialStepFactory.GetNewTextStep(4, new List<GameObject>{gameObject, _moneyView}, () =>
            {
                // Pulses the money view: scaling to 1.2 over 0.5 s with four yoyo loops grows and
                // shrinks it twice.
                _moneyView.transform.DOScale(Vector3.one * 1.2f, 0.5f).SetLoops(4, LoopType.Yoyo);
            }, null, 
                -6.5f ,
                _localizationController.GetText("Tutorial.Exchange.3")),

            _tutorialStepFactory.GetNewTextStep(5, new List<GameObject>{_maxButtonGameObject},  null, null, 
                -6.5f,
                _localizationController.GetText("Tutorial.Exchange.4")),
            _tutorialStepFactory.GetNewClickButtonStep(6, null, 
                null, null, _maxButtonUiItem, 
                () => _maxButtonUiItem.transform.position + Vector3.up * 0.3f, Vector3.up),

            _tutorialStepFactory.GetNewTextStep(7, new List<GameObject>{_okButtonGameObject, _deposid}, null, null, 
                -6.5f,
                _localizationController.GetText("Tutorial.Exchange.5")), 
            _tutorialStepFactory.GetNewClickButtonStep(8, null, 
                null, null, _okButtonUiItem, 
                () => _okButtonUiItem.transform.position + Vector3.up * 0.3f, Vector3.up),
            
        };
        
        // Only the first step starts here; the rest are started one at a time from
        // CompleteStepHandler.
        _tutorialSteps[0].StartStep();
    }
}
