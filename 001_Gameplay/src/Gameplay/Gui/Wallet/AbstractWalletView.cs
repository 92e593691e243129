/*
 * Base for wallet buttons that add an optional progress bar to the labelled view. SetProgress
 * clamps the value into 0–1 before writing it, and does nothing when no bar is assigned.
 */
using Zenject;
using UnityEngine;
using UserData;
using DG.Tweening;
using Localization;

namespace Gameplay.Gui.Wallet
{
    public abstract class AbstractWalletView : AbstactView
    {
        #region SerializeField

        [SerializeField] private tk2dUIProgressBar _progressBar;

        #endregion

        #region AbstractWalletView

        protected void SetProgress(float progress)
        {
            if (_progressBar == null)
            {
                return;
            }
            // Clamp01 keeps out-of-range ratios valid, so 1.2 becomes 1 and -0.1 becomes 0.
            _progressBar.Value = Mathf.Clamp01(progress);
        }

        #endregion
    }
}
