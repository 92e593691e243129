/*
 * Screen panel base that splits its work into a one-time Init and repeatable Refresh calls.
 * Refresh does nothing until Init has run. Once it has, Refresh recomputes CurrentPanelState
 * before calling RefreshInner, so subclasses can read the new state.
 */
namespace Gameplay
{
	public abstract class AbstractScreenPanel : AbstractButton
	{
		private bool _initiated;

		public tk2dUIItem UiItem
		{
			get { return _uiItem; }
		}

		public ScreenPanelState CurrentPanelState
		{
			get;
			private set;
		}

		protected abstract float InitInner ();
		protected abstract void RefreshInner ();
		protected abstract ScreenPanelState GetCurrentPanelState ();
		
		public float Init ()
		{
			_initiated = true;
			return InitInner ();
		}
		
		public void Refresh ()
		{
			if ( !_initiated )
				return;
			
			CurrentPanelState = GetCurrentPanelState ();
			RefreshInner ();
		}
		
		public virtual void PulseAnimation ()
		{
		}
	}
}
