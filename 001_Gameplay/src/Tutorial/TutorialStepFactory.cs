using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Tutorial
{
    public class TutorialStepFactory
    {
        /// <summary>
        /// Supplies the constructor arguments not passed explicitly and fills the [Inject] members
        /// of each step it creates.
        /// </summary>
        [Inject] private readonly DiContainer _diContainer;
        
        /// <summary>
        /// Builds any step type whose constructor needs only these four values plus injectable
        /// ones. Each value is listed with its declared type, so a null list or action still
        /// matches its parameter.
        /// </summary>
        public T GetTutorialStep<T>(int stepId, List<GameObject> visibleObjects = null,
            System.Action onStartAction = null, System.Action onEndAction = null) where T : AbstractTutorialStep
        {
            // Zenject matches explicit arguments by type, taking same-typed entries in list order.
            // The first Action therefore goes to onStartAction and the second to onEndAction, and
            // swapping them swaps the callbacks.
            return _diContainer.InstantiateExplicit<T>(new List<TypeValuePair>()
            {
                new TypeValuePair(typeof(int), stepId),
                new TypeValuePair(typeof(List<GameObject>), visibleObjects),
                new TypeValuePair(typeof(System.Action), onStartAction),
                new TypeValuePair(typeof(System.Action), onEndAction)
            });
        }
        
        /// <summary>
        /// isAutoHide is the only bool here, so it becomes the autoComplete argument of
        /// TutorialTextStep. With the defaults the text sits at posY 0, has null text and does not
        /// complete on its own.
        /// </summary>
        public TutorialTextStep GetNewTextStep(int stepId, List<GameObject> visibleObjects,
            System.Action onStartAction = null, System.Action onEndAction = null, float posY = 0, string text = null, bool isAutoHide = false)
        {
            return _diContainer.InstantiateExplicit<TutorialTextStep>(new List<TypeValuePair>()
            {
                new TypeValuePair(typeof(int), stepId),
                new TypeValuePair(typeof(List<GameObject>), visibleObjects),
                new TypeValuePair(typeof(System.Action), onStartAction),
                new TypeValuePair(typeof(System.Action), onEndAction),
                new TypeValuePair(typeof(float), posY),
                new TypeValuePair(typeof(string), text),
                new TypeValuePair(typeof(bool), isAutoHide)
            });
        }
        
        /// <summary>
        /// Unless told otherwise, the step shows the hand with a zero offset. In that case
        /// positionGetter must be supplied, because the step calls it on start.
        /// </summary>
        public TutorialClickButtonStep GetNewClickButtonStep(int stepId, List<GameObject> visibleObjects = null,
            System.Action onStartAction = null, System.Action onEndAction = null, tk2dUIItem clickItem = null, 
             TutorialClickButtonStep.PositionGetter positionGetter = null, Vector3 offset = default, bool withHand = true)
        {
            // The eight entries follow the TutorialClickButtonStep constructor. Each typeof keeps
            // its slot filled even when the value is null or the default.
            return _diContainer.InstantiateExplicit<TutorialClickButtonStep>(new List<TypeValuePair>()
            {
                new TypeValuePair(typeof(int), stepId),
                new TypeValuePair(typeof(List<GameObject>), visibleObjects),
                new TypeValuePair(typeof(System.Action), onStartAction),
                new TypeValuePair(typeof(System.Action), onEndAction),
                new TypeValuePair(typeof(tk2dUIItem), clickItem),
                new TypeValuePair(typeof(TutorialClickButtonStep.PositionGetter), positionGetter),
                new TypeValuePair(typeof(Vector3), offset),
                new TypeValuePair(typeof(bool), withHand),
            });
        }
        
        /// <summary>
        /// Unlike the click helpers, every argument is required here. time is the number of seconds
        /// the step waits before it ends itself.
        /// </summary>
        public TutorialWaitForTimeStep GetNewWaitForTimeStep(int stepId, List<GameObject> visibleObjects,
            System.Action onStartAction, System.Action onEndAction, float time)
        {
            return _diContainer.InstantiateExplicit<TutorialWaitForTimeStep>(new List<TypeValuePair>()
            {
                new TypeValuePair(typeof(int), stepId),
                new TypeValuePair(typeof(List<GameObject>), visibleObjects),
                new TypeValuePair(typeof(System.Action), onStartAction),
                new TypeValuePair(typeof(System.Action), onEndAction),
                new TypeValuePair(typeof(float), time)
            });
        }
        
        /// <summary>
        /// Builds the step with the same eight entries as the click-button step. Only withHand has
        /// a default.
        /// </summary>
        public TutorialCompleteCareerAction GetCompleteCareerActionStep(int stepId, List<GameObject> visibleObjects,
            System.Action onStartAction, System.Action onEndAction, tk2dUIItem clickItem, 
            TutorialClickButtonStep.PositionGetter positionGetter, Vector3 offset, bool withHand = true)
        {
            // Arguments are matched by type, not by position, so the list must keep the same types
            // and order as the click-button helper.
            return _diContainer.InstantiateExplicit<TutorialCompleteCareerAction>(new List<TypeValuePair>()
            {
                new TypeValuePair(typeof(int), stepId),
                new TypeValuePair(typeof(List<GameObject>), visibleObjects),
                new TypeValuePair(typeof(System.Action), onStartAction),
                new TypeValuePair(typeof(System.Action), onEndAction),
                new TypeValuePair(typeof(tk2dUIItem), clickItem),
                new TypeValuePair(typeof(TutorialClickButtonStep.PositionGetter), positionGetter),
                new TypeValuePair(typeof(Vector3), offset),
                new TypeValuePair(typeof(bool), withHand),
            });
        }
        
        /// <summary>
        /// stepId and clickCount are both ints. stepId is listed first, so it takes the first int
        /// slot and clickCount the second. Reordering them would swap the values.
        /// </summary>
        public TutorialNumberAction GetNewNumberAction(int stepId, List<GameObject> visibleObjects = null,
            System.Action onStartAction = null, System.Action onEndAction = null, tk2dUIItem clickItem = null, 
            TutorialClickButtonStep.PositionGetter positionGetter = null, Vector3 offset = default, bool withHand = true, int clickCount = 1)
        {
            return _diContainer.InstantiateExplicit<TutorialNumberAction>(new List<TypeValuePair>()
            {
                new TypeValuePair(typeof(int), stepId),
                new TypeValuePair(typeof(List<GameObject>), visibleObjects),
                new TypeValuePair(typeof(System.Action), onStartAction),
                new TypeValuePair(typeof(System.Action), onEndAction),
                new TypeValuePair(typeof(tk2dUIItem), clickItem),
                new TypeValuePair(typeof(TutorialClickButtonStep.PositionGetter), positionGetter),
                new TypeValuePair(typeof(Vector3), offset),
                new TypeValuePair(typeof(bool), withHand),
                new TypeValuePair(typeof(int), clickCount),
            });
        }
        
        /// <summary>
        /// Uses the same defaults and eight-entry list as GetNewClickButtonStep, but creates a
        /// TutorialSalaryGetStep.
        /// </summary>
        public TutorialSalaryGetStep GetNewSalaryGet(int stepId, List<GameObject> visibleObjects = null,
            System.Action onStartAction = null, System.Action onEndAction = null, tk2dUIItem clickItem = null, 
            TutorialClickButtonStep.PositionGetter positionGetter = null, Vector3 offset = default, bool withHand = true)
        {
            return _diContainer.InstantiateExplicit<TutorialSalaryGetStep>(new List<TypeValuePair>()
            {
                new TypeValuePair(typeof(int), stepId),
                new TypeValuePair(typeof(List<GameObject>), visibleObjects),
                new TypeValuePair(typeof(System.Action), onStartAction),
                new TypeValuePair(typeof(System.Action), onEndAction),
                new TypeValuePair(typeof(tk2dUIItem), clickItem),
                new TypeValuePair(typeof(TutorialClickButtonStep.PositionGetter), positionGetter),
                new TypeValuePair(typeof(Vector3), offset),
                new TypeValuePair(typeof(bool), withHand),
            });
        }
    }
}
