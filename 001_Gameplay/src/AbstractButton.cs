/*
 * Base for tapped buttons. It turns its parent's touch callbacks into ButtonPressed and
 * ButtonAction hooks, and it plays a click sound before the action only when _touchSound is set
 * and a SoundManager was injected.
 */
using UnityEngine;
using Zenject;

[RequireComponent(typeof(BoxCollider), typeof(tk2dUIItem))]
public abstract class AbstractButton : AbstractToucheObject
{
    [InjectOptional] protected readonly SoundManager _soundManager;

    [SerializeField]
    private bool _touchSound = true;

    protected override void Presed()
    {
        ButtonPressed();
    }

    protected override void Action()
    {
        if (_touchSound && _soundManager != null)
        {
            _soundManager.PlaySfx("ui_click", string.Empty, null, false, false);
        }
        ButtonAction();
    }

    protected override void Released()
    {

    }

    protected virtual void ButtonPressed()
    {

    }

    protected virtual void ButtonAction()
    {

    }

    /// <summary>
    /// Calls ButtonAction directly, so a simulated click plays no click sound.
    /// </summary>
    public void SimulateClick()
    {
        ButtonAction();
    }
}
