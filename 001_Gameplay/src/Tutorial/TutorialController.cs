/*
 * Holds tutorial progress and the camera, hand and text set in the editor, with its services
 * injected by Zenject. Each step calls CompleteStep when it ends. That raises OnCompleteStep and,
 * unless the saved tutorial flag is already set, moves CurrentTutorialStep forward and raises
 * OnStartStep with the new number. Complete sets that flag, saves the user, hides the camera, logs
 * an analytics event, raises OnComplete and opens the store connection.
 */
using System;
using System.Dynamic;
using UserData;
using UnityEngine;
using Zenject;

namespace Tutorial
{
    public class TutorialController : MonoBehaviour
    {
        private const string TutorialDebugTag = "Tutorial";
        private static readonly Color TutorialDebugColor = new Color(1, 1, 1);
        
        /// <summary>
        /// Each event starts with an empty handler, so it can be raised without a null check.
        /// </summary>
        public event Action<int> OnCompleteStep = stepId => { };
        public event Action<int> OnStartStep = stepId => { };
        public event Action OnComplete = () => { };
        
        public TutorialLayersController LayersController { get; } = new TutorialLayersController();
        /// <summary>
        /// Numbering starts at 1, so the first completed step moves it to 2.
        /// </summary>
        public int CurrentTutorialStep { get; set; } = 1;
        public UserActivityType PickedCareer { get; private set; } = UserActivityType.StartUp;
        public TutorialCamera TutorialCamera => _tutorialCamera;
        public TutorialHand TutorialHand => _tutorialHand;
        public TutorialText TutorialText => _tutorialText;
        public bool IsTutorialCompleted => _user.UserSessionInfo.TutorialCompleted;
        
        [Inject] private readonly DiContainer _diContainer;
        [Inject] private readonly IDebugService _debugService;
        [Inject] private readonly User _user;
        [Inject] private readonly Facebook.FacebookAnalytics _facebookAnalytics;
        [Inject] private readonly InAppPurchasing.InAppController _inAppController;
        
        [SerializeField] private TutorialCamera _tutorialCamera;
        [SerializeField] private TutorialHand _tutorialHand;
        [SerializeField] private TutorialText _tutorialText;

        public void CompleteStep(AbstractTutorialStep tutorialStep)
        {
            OnCompleteStep(tutorialStep.StepId);
            // Once Complete has saved the flag, steps still raise OnCompleteStep but no longer
            // advance or start a new step.
            if (IsTutorialCompleted)
                return;
            
            CurrentTutorialStep++;
            _debugService.Log(TutorialDebugTag, $"Start phase = {CurrentTutorialStep}", TutorialDebugColor);
            OnStartStep(CurrentTutorialStep);
        }

        public void PickCareer(UserActivityType userActivityType)
        {
            PickedCareer = userActivityType;
        }

        public void Complete()
        {
            _debugService.Log(TutorialDebugTag, "Complete", TutorialDebugColor);
            // The flag is set and saved before OnComplete, so listeners already see
            // IsTutorialCompleted as true.
            _user.UserSessionInfo.TutorialCompleted = true;
            _user.Save();
            TutorialCamera.Hide();
            _facebookAnalytics.LogEvent("fb_mobile_tutorial_completion");
            OnComplete();
            _inAppController.Store.Connection();
        }
    }
}
