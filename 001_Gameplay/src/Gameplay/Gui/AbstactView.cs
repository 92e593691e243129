/*
 * Base for labelled buttons. In Awake it saves the label's authored text as a format string, which
 * subclasses later fill with string.Format and write through SetLabel.
 */
using TMPro;
using UnityEngine;

namespace Gameplay.Gui
{
    public class AbstactView : AbstractButton
    {
        #region SerializeField

        [SerializeField]
        protected TextMeshPro _label;

        #endregion

        #region protected fields

        protected string _formatString;

        #endregion

        #region MonoBehaviour

        /// <summary>
        /// base.Awake runs first so the button is set up before the label text is captured.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            // The text in the prefab doubles as the template; later SetLabel calls replace the
            // visible text but not this stored copy.
            _formatString = _label.text;
        }

        #endregion

        #region AbstactView

        protected void SetLabel(string text)
        {
            // A missing label makes the call a no-op instead of throwing.
            if (_label == null)
            {
                return;
            }
            _label.text = text;
        }

        #endregion
    }
}
