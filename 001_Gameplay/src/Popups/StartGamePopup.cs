/*
 * Full-screen popup that plays its serialized pages in order, one at a time. When the base show
 * finishes it turns on the background and shows the first page. Each CompletePage call fades the
 * shadow in, hides the current page, then shows the next page and fades the shadow out. Once the
 * queue is empty, the background is hidden and the popup closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Zenject;

namespace Popups
{
    public class StartGamePopup : PopupScreenFullscreen
    {
        [Inject] private readonly PopupManager _popupManager;
        [SerializeField] private GameObject _bg;
        [SerializeField] private tk2dSlicedSprite _shadow;
        [SerializeField] private List<BaseStartGamePopupPage> _pages = new List<BaseStartGamePopupPage>();
        private Queue<BaseStartGamePopupPage> _pagesQueue;
        private BaseStartGamePopupPage _currentPage;

        private void Awake()
        {
            // The queue is built once per instance, so each page plays only once.
            _pagesQueue = new Queue<BaseStartGamePopupPage>(_pages);
        }

        protected override void OnShow(System.Action callback)
        {
            base.OnShow(() =>
            {
                if (callback != null)
                {
                    callback();
                }
                _bg.SetActive(true);
                StartCoroutine(ShowNextPage());
            });
        }

        private IEnumerator ShowNextPage()
        {
            if (_currentPage != null)
            {
                // The shadow fades to full over 0.2 seconds, and the page is hidden only after it
                // is covered.
                _shadow.SetAlpha(1f, 0.2f);
                yield return new WaitForSeconds(0.2f);
                _currentPage.Hide();
            }

            if (_pagesQueue.IsNullOrEmpty())
            {
                _bg.SetActive(false);
                _popupManager.ClosePopup();
                yield break;
            }

            _currentPage = _pagesQueue.Dequeue();
            _currentPage.Show();
            _shadow.SetAlpha(0f, 0.2f);
        }

        public void CompletePage()
        {
            StartCoroutine(ShowNextPage());
        }
    }
}
