/*
 * Page listing the jobs of one activity type. Init builds one panel per matching work setting,
 * stacked downward, and sizes the scroll content to fit. Every panel is refreshed when the page is
 * shown and whenever the work service reports a job change. On show the page also scrolls toward
 * the best available job, if one exists and has a panel.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using GameSettings;
using UnityEngine;
using UserData;
using Zenject;

namespace Gameplay
{
    public class WorkPage : AbstractScreenPage
    {
        private const float OffsetWorkPanel = 2.96f;

        [Inject] private readonly DiContainer _diContainer;
        [Inject] private readonly Settings _settings;
        [Inject] private readonly UserWorkService _userWorkService;
        [SerializeField] private GameObject _workPanelPrefab;
        [SerializeField] private UserActivityType _userActivityType;
        [SerializeField] private Transform _panelsParent;
        public readonly List<WorkPagePanel> Panels = new List<WorkPagePanel> ();

        /// <summary>
        /// Maps the serialized activity type to the ScreenWorkPageId member with the same name. It
        /// is -1 when no such member exists.
        /// </summary>
        public override int PageId =>
            System.Enum.IsDefined (typeof(ScreenWorkPageId), _userActivityType.ToString ()) ? (int) System.Enum.Parse (typeof(ScreenWorkPageId), _userActivityType.ToString ()) : -1;

        private void OnEnable ()
        {
            // The handler is bound only while the page object is active. Show activates the object
            // after OnShow, so OnShow refreshes the page itself.
            _userWorkService.OnChangeWork += ChangeWorkHandler;
        }

        private void OnDisable ()
        {
            _userWorkService.OnChangeWork -= ChangeWorkHandler;
        }

        private void ChangeWorkHandler ()
        {
            Refresh ();
        }

        public override void Init ()
        {
            var idx = 0;

            foreach (var work in _settings.WorksSettings.Works.Where (a => a.UserActivityType == _userActivityType))
            {
                var workPagePanel = _diContainer.InstantiatePrefabForComponent<WorkPagePanel> (_workPanelPrefab);
                workPagePanel.transform.SetParent (_panelsParent);
                // Each panel sits OffsetWorkPanel below the previous one. Example: 4 works give y
                // = 0, -2.96, -5.92 and -8.88.
                workPagePanel.transform.localPosition = Vector3.down * OffsetWorkPanel * idx++;
                workPagePanel.Init (work);
                Panels.Add (workPagePanel);
            }

            Refresh ();
            // The content length equals the panel count times the spacing, for example 4 × 2.96 =
            // 11.84. With no matching works it becomes 0.
            _scrollableArea.ContentLength = idx * OffsetWorkPanel;
        }

        protected override void OnShow (params object[] args)
        {
            // The base call resets the scroll to the top before CheckBestWork may tween it
            // elsewhere.
            base.OnShow (args);

            Refresh ();
            CheckBestWork ();
        }

        private void CheckBestWork ()
        {
            if (!_userWorkService.BestWorkAvailable ())
            {
                return;
            }

            var bestWork = _userWorkService.GetBestWork ();
            // The best work may belong to another activity type, in which case no panel here
            // matches and nothing scrolls.
            var panelWithBestWork = Panels.FirstOrDefault (a => a.WorkSettings.Id == bestWork.Id);

            if (panelWithBestWork == null)
            {
                return;
            }

            // Half-second tween to the panel's position, computed by the base class from its local
            // y.
            ScrollTo (panelWithBestWork.transform, 0.5f);
        }

        private void Refresh ()
        {
            Panels.ForEach (a => a.Refresh ());
        }
    }
}
