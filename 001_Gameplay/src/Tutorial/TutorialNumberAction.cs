/*
 * A click-button step that ends only after its click item has been clicked a set number of times.
 * Clicks are counted in _counter while the handler added in OnStartStep is attached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tutorial
{
    public class TutorialNumberAction: TutorialClickButtonStep
    {
        private int _clickCount;
        private int _counter;

        public TutorialNumberAction
        (
            int stepId,
            List<GameObject> visibleObjects,
            Action onStartAction,
            Action onEndAction,
            tk2dUIItem clickItem,
            PositionGetter positionGetter,
            Vector3 offset,
            bool withHand,
            int clickCount
        ) : base(stepId, visibleObjects, onStartAction, onEndAction, clickItem, positionGetter, offset, withHand)
        {
            _clickCount = clickCount;

        }
        
        protected override void OnStartStep()
        {
            _clickItem.OnClick += ClickHandler;
        }

        protected override void OnEndStep()
        {
            _clickItem.OnClick -= ClickHandler;
        }

        private void ClickHandler()
        {
            _counter++;

            // With clickCount 4, clicks one to three return here and the fourth calls EndStep. A
            // count of 0 or 1 ends the step on the first click.
            if (_counter < _clickCount)
                return;
            
            EndStep();
        }
    }
}
