/*
 * Screen that holds a list of pages and shows at most one of them at a time. Init initializes
 * every page. Show activates the screen and switches to the page with the requested id, hiding the
 * previous one. Hide closes the current page and deactivates the screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gameplay
{
	public class Screen : MonoBehaviour
	{
		[SerializeField] private List<AbstractScreenPage> _pages = new List<AbstractScreenPage> ();
	
		private AbstractScreenPage _currentPage;

		public void Init ()
		{
			_pages.ForEach (a => a.Init ());
		}
		
		public void Show (int pageId, params object[] args)
		{
			gameObject.SetActive (true);
			
			// The screen is activated before these checks. Asking for the page already shown, or
			// having no pages, leaves it visible without calling Show on any page.
			if ( _pages.IsNullOrEmpty () || ( _currentPage != null && _currentPage.PageId == pageId ) )
				return;

			var page = _pages.FirstOrDefault (a => a.PageId == pageId);
			// An unknown page id keeps the current page unchanged.
			if ( page == null )
				return;

			if ( _currentPage != null )
				_currentPage.Hide ();

			_currentPage = page;
			_currentPage.Show (args);
		}
		
		public void Hide ()
		{
			if ( _currentPage != null )
			{
				_currentPage.Hide ();
				_currentPage = null;
			}
			gameObject.SetActive (false);
		}
	}
}
