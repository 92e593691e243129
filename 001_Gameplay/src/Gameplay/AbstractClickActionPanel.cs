/*
 * Adds the click-to-pay flow to action panels. A click runs TryAction, which checks the action
 * against the wallet and applies it. Only after that succeeds does RandomEventTrigger map the
 * action type to a random event and raise the static OnClickAction. The energy-cost label is
 * refreshed on every Refresh and again whenever happiness changes. InitEffects places the
 * factory-built positive and negative effect views under their anchors.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Gameplay.RandomEvents;
using GameSettings;
using UnityEngine;
using UserData;
using Zenject;
using Debug = UnityEngine.Debug;

namespace Gameplay
{
    public abstract class AbstractClickActionPanel : AbstractActionPanel
    {
        [Inject] private readonly ActionPanelsFactory _actionPanelsFactory;
        [Inject] private readonly UserWalletService _userWalletService;
        [Inject] private readonly RandomEventsService _randomEventsService;
        
        [SerializeField] private Transform _positiveEffectsParent;
        [SerializeField] private Transform _negativeEffectsParent;
        
        /// <summary>
        /// The empty default delegate means OnClickAction can be invoked without a null check, even
        /// when nobody has subscribed.
        /// </summary>
        public static event Action OnClickAction = () => { };

        protected override void OnEnable ()
        {
            base.OnEnable ();
            // This subscription is removed in OnDisable, so a disabled panel stops relabelling
            // itself.
            _userWalletService.OnHappinessValueChanged += RefreshEnergyCostLabel;
        }
        
        protected override void OnDisable ()
        {
            base.OnDisable ();
            _userWalletService.OnHappinessValueChanged -= RefreshEnergyCostLabel;
        }
        
        protected override void RefreshInner ()
        {
            RefreshEnergyCostLabel ();
        }
        
        public abstract void RefreshEnergyCostLabel ();
        
        public string GetEnergyConst (ReadOnlyCollection<ActionEffect> effects)
        {
            var value = effects.FirstOrDefault (a => a.CurrencyType == CurrencyType.energy);
            // With no energy effect the label text is empty. Otherwise the wallet turns the
            // effect's ChangingValue into the displayed cost.
            return value == null ? string.Empty : _userWalletService.GetEnergyCost (value.ChangingValue).ToString ();
        }
        
        protected void InitEffects (ReadOnlyCollection<ActionEffect> effects)
        {
            // If either anchor is unassigned, both effect groups are skipped.
            if ( _positiveEffectsParent == null || _negativeEffectsParent == null )
                return;

            // The factory is called twice on the same effects, with true for positive effects and
            // false for negative ones. Each result is re-parented and centred on its anchor.
            var positiveEffects = _actionPanelsFactory.GetActionPanelEffects (effects, true).transform;
            positiveEffects.SetParent (_positiveEffectsParent);
            positiveEffects.localPosition = Vector3.zero;
            var negativeEffects = _actionPanelsFactory.GetActionPanelEffects (effects, false).transform;
            negativeEffects.SetParent (_negativeEffectsParent);
            negativeEffects.localPosition = Vector3.zero;
        }
        
        
        protected override void ButtonAction ()
        {
            // When the check fails, nothing is charged and no random event or OnClickAction fires.
            if ( !TryAction () )
                return;
            
            RandomEventTrigger ();
        }
        
        protected bool TryAction ()
        {
            var clickAction = AbstractAction as AbstractClickAction;
            // A non-click action fails here in the same way as a failed wallet check.
            if ( clickAction == null || !_userWalletService.CheckAction (clickAction, true) )
                return false;

            _userWalletService.ApplyAction (clickAction);
            return true;
        }
        
        protected void RandomEventTrigger()
        {
            RandomEventType type;
            // The mapping works by enum name, so a UserActionType only reaches a random event if
            // RandomEventType has a member with the same name.
            if ( Enum.TryParse (_actionType.ToString (), out type) )
                _randomEventsService.RandomEventTrigger (type, AbstractAction);
            else
                Debug.LogErrorFormat ("Не могу спарсить _actionType = {0} в RandomEventType", _actionType.ToString ());

            // This fires even when the parse failed and no random event was triggered.
            OnClickAction ();
        }
    }
}
