/*
 * Builds UI for click actions. It maps an action's runtime type to one of four panel prefabs and
 * instantiates that prefab through the Zenject container. It also builds a row of effect icons for
 * an action's currency changes. Prefabs are loaded from Resources on first use and cached in
 * fields, so a path is loaded again only if the earlier load gave null or the cached object was
 * destroyed.
 */
using System.Collections.ObjectModel;
using System.Linq;
using GameSettings;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public class ActionPanelsFactory
    {
        /// <summary>
        /// Paths relative to a Resources folder; if no asset exists at a path, its getter returns
        /// null.
        /// </summary>
        private const string LockOnAgeActionPanelPrefabPath = "Panels/Actions/LockOnAgeActionPanel";
        private const string ProgressiveActionPanelPrefabPath = "Panels/Actions/ProgressiveActionPanel";
        private const string RequirementActionPanelPrefabPath = "Panels/Actions/RequirementActionPanel";
        private const string FastWorkActionPanelPrefabPath = "Panels/Actions/FastWorkActionPanel";
        private const string ClickActionEffectPrefabPath = "Panels/ClickActionEffect";

        [Inject]
        private readonly DiContainer _diContainer;
  
        private GameObject _lockOnAgeActionPanelPrefab;
        private GameObject _progressiveActionPanelPrefab;
        private GameObject _requirementActionPanelPrefab;
        private GameObject _fastWorkActionPanelPrefab;
        private GameObject _clickActionEffectPrefab;

        private GameObject LockOnAgeActionPanelPrefab
        {
            get
            {
                if (_lockOnAgeActionPanelPrefab == null)
                {
                    _lockOnAgeActionPanelPrefab = Resources.Load<GameObject>(LockOnAgeActionPanelPrefabPath);
                }
                return _lockOnAgeActionPanelPrefab;
            }
        }

        private GameObject ProgressiveActionPanelPrefab
        {
            get
            {
                if (_progressiveActionPanelPrefab == null)
                {
                    _progressiveActionPanelPrefab = Resources.Load<GameObject>(ProgressiveActionPanelPrefabPath);
                }
                return _progressiveActionPanelPrefab;
            }
        }

        private GameObject RequirementActionPanelPrefab
        {
            get
            {
                if (_requirementActionPanelPrefab == null)
                {
                    _requirementActionPanelPrefab = Resources.Load<GameObject>(RequirementActionPanelPrefabPath);
                }
                return _requirementActionPanelPrefab;
            }
        }

        private GameObject FastWorkActionPanelPrefab
        {
            get
            {
                if (_fastWorkActionPanelPrefab == null)
                {
                    _fastWorkActionPanelPrefab = Resources.Load<GameObject>(FastWorkActionPanelPrefabPath);
                }
                return _fastWorkActionPanelPrefab;
            }
        }

        private GameObject ClickActionEffectPrefab
        {
            get
            {
                if (_clickActionEffectPrefab == null)
                {
                    _clickActionEffectPrefab = Resources.Load<GameObject>(ClickActionEffectPrefabPath);
                }
                return _clickActionEffectPrefab;
            }
        }

        /// <summary>
        /// Type tests run in order and the first match wins, so if one of these action classes
        /// derives from another, the earlier test takes it. The extra args go to the container for
        /// injection into the new panel. Any other action type returns null, so callers must handle
        /// a missing panel.
        /// </summary>
        public AbstractScreenPanel GetActionPanel(AbstractAction action, params object[] args)
        {
            if (action is ProgressiveClickAction)
            {
                return
                    _diContainer.InstantiatePrefabForComponent<AbstractScreenPanel>(ProgressiveActionPanelPrefab, args);
            }
            if (action is LockOnAgeClickAction)
            {
                return
                    _diContainer.InstantiatePrefabForComponent<AbstractScreenPanel>(LockOnAgeActionPanelPrefab, args);
            }
            // LockOnActivityClickAction is shown with the fast-work panel.
            if (action is LockOnActivityClickAction)
            {
                return
                    _diContainer.InstantiatePrefabForComponent<AbstractScreenPanel>(FastWorkActionPanelPrefab, args);
            }
            if (action is RequirementAction)
            {
                return
                    _diContainer.InstantiatePrefabForComponent<AbstractScreenPanel>(RequirementActionPanelPrefab, args);
            }
            return null;
        }

        /// <summary>
        /// Returns a new root object that the caller owns; if no effects match, the root has no
        /// children.
        /// </summary>
        public GameObject GetActionPanelEffects(ReadOnlyCollection<ActionEffect> effects, bool positive)
        {
            var root = new GameObject("effects");
            // Skips effects with no currency and keeps those whose sign matches positive, counting
            // zero as positive. For example, changes of +5, 0 and -3 give +5 and 0 when positive
            // is true, and only -3 when it is false.
            foreach (var effect in effects.Where(a => a.CurrencyType != CurrencyType.None && ((a.ChangingValue >= 0 && positive) || (a.ChangingValue < 0 && !positive))))
            {
                // Effect icons are created with plain Object.Instantiate, so the container injects
                // nothing into them.
                var go = Object.Instantiate(ClickActionEffectPrefab);
                go.GetComponent<ClickActionEffect>().SetEffect(effect);
                go.transform.SetParent(root.transform);
            }
            // The layout runs after every icon is parented, so it covers the full set.
            root.transform.AlignChildsByX(1.9f, true);
            return root;
        }
    }
}
