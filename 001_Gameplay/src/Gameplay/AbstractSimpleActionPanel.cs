/*
 * Click-action panel with an available view and an unavailable view. On init it fills the
 * description, effects, state and requirement text, and it reports a fixed offset.
 */
using GameSettings;
using TMPro;
using UnityEngine;
using UserData;
using Zenject;

namespace Gameplay
{
    public abstract class AbstractSimpleActionPanel : AbstractClickActionPanel
    {
        [Inject] protected readonly UserPersonalityService _userPersonalityService;
        [SerializeField] [Header ("Unavailable state")]
        protected GameObject _unavailableRoot;
        [SerializeField] protected TextMeshPro _requirementLabel;
        [SerializeField] [Header ("Available state")]
        protected GameObject _availableRoot;
        [SerializeField] protected TextMeshPro _descriptionLabel;
        [SerializeField] protected TextMeshPro _energyCostLabel;
        private AbstractClickAction _clickAction => AbstractAction as AbstractClickAction;
        /// <summary>
        /// This value is returned from InitInner. Subclasses override it, for example to 3.43.
        /// </summary>
        protected virtual float _panelOffset => 3.44f;

        protected override float InitInner ()
        {
            _descriptionLabel.text = GetActionDescriptionText ();
            InitEffects (_clickAction.Effects);
            // Refresh runs before SetRequirementLabel, so subclasses fill the requirement text
            // after the state is known.
            Refresh ();
            SetRequirementLabel ();
            return _panelOffset;
        }

        /// <summary>
        /// Empty by default. Only panels with a requirement override it.
        /// </summary>
        protected virtual void SetRequirementLabel () { }

        public override void RefreshEnergyCostLabel ()
        {
            // The cost text is rebuilt from the click action's effects, so it follows any change
            // in cost calculation.
            _energyCostLabel.text = GetEnergyConst (_clickAction.Effects);
        }
    }
}
