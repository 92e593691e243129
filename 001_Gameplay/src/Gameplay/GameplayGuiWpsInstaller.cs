/*
 * Zenject installer that exposes four scene transforms as Transform bindings, each keyed by a
 * string id. Other classes can inject a specific anchor by requesting Transform with the matching
 * public constant.
 */
using UnityEngine;
using Zenject;

namespace Gameplay
{
	public class GameplayGuiWpsInstaller : MonoInstaller
	{
		public const string BottomPanelViewAnchorTag = "BottomPanelViewAnchor";
		public const string TopPanelViewAnchorTag = "TopPanelViewAnchor";
		public const string TopPanelSmallViewAnchorTag = "TopPanelSmallViewAnchor";
		public const string SalaryPopupShowWpTag = "SalaryPopupShowWp";
		
		[SerializeField] private Transform _bottomPanelViewAnchor;
		[SerializeField] private Transform _topPanelViewAnchor;
		[SerializeField] private Transform _topPanelSmallViewAnchor;
		[SerializeField] private Transform _salaryPopupShowWp;

		public override void InstallBindings()
		{
			// Every binding is a Transform, so the id is the only thing that tells them apart. An
			// injection point needs the exact constant, or it cannot be resolved to the intended
			// anchor.
			Container.Bind<Transform>().WithId (BottomPanelViewAnchorTag).FromInstance (_bottomPanelViewAnchor);
			Container.Bind<Transform>().WithId (TopPanelViewAnchorTag).FromInstance (_topPanelViewAnchor);
			Container.Bind<Transform>().WithId (TopPanelSmallViewAnchorTag).FromInstance (_topPanelSmallViewAnchor);
			Container.Bind<Transform>().WithId (SalaryPopupShowWpTag).FromInstance (_salaryPopupShowWp);
		}
	}
}
