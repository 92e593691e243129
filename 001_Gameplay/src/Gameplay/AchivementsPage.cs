/*
 * Lists every configured achievement as a panel and, when shown, scrolls to the first achievement
 * ready to be received. Panels are made from a resource prefab through the DI container and
 * stacked 3.32 units apart, starting at Y 0.
 */
using System.Collections.Generic;
using System.Linq;
using GameSettings;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public class AchivementsPage : AbstractScreenPage
    {
        private const string AchivementPanelPath = "Panels/AchivementPanel";
        private const float PanelOffset = -3.32f;

        [Inject] private readonly DiContainer _diContainer;
        [Inject] private readonly AchivementsService _achivementsService;

        [SerializeField] private Transform _panelsParent;

        private List<AchivementPanel> _panels = new List<AchivementPanel>();

        public override int PageId => 0;

        public override void Init()
        {
            var index = 0;
            foreach (var achivement in _settings.AchivementsSettings.Achivements)
            {
                var panel = _diContainer.InstantiatePrefabResourceForComponent<AchivementPanel>(AchivementPanelPath);
                panel.transform.SetParent(_panelsParent);
                // Example: five achievements sit at 0, -3.32, -6.64, -9.96 and -13.28, and the
                // content length set below becomes 16.6.
                panel.transform.localPosition = new Vector3(0, PanelOffset * index++, 0);
                panel.Init(achivement);
                _panels.Add(panel);
            }
            _scrollableArea.ContentLength = Mathf.Abs(PanelOffset * index);
        }

        protected override void OnShow(object[] args)
        {
            base.OnShow(args);

            // Starts from the top, and stays there when no achievement is waiting to be received.
            SetScrollableAreaPos(0);

            var achivementSave = _achivementsService.GetFirstReadyToReceiveAchivement();

            if (achivementSave == null)
                return;

            SetScrollableAreaPos(_panels.FirstOrDefault(a => a.AchivementId == achivementSave.AchivementId).transform);
        }
    }
}
