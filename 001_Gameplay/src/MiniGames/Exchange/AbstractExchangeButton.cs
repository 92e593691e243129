/*
 * Buy, sell and close buttons for the exchange mini-game. Each one listens to the game
 * controller's transaction opened and closed events and turns its collider and sprite on or off.
 * Only one side is active at a time: the open buttons work while no trade is open, and the close
 * button works only while a trade is open. Clicks call the matching controller action.
 */
using UnityEngine;
using Zenject;

namespace MiniGames.Exchange
{
    public abstract class AbstractExchangeButton : AbstractButton
    {
        [Inject] protected readonly ExchangeGameController _gameController;

        [SerializeField] tk2dBaseSprite _sprite;

        /// <summary>
        /// Captured in Awake, before any SetButtonState call, so enabling the button restores the
        /// sprite set up in the scene.
        /// </summary>
        int _defaultSpriteId;

        protected override void OnEnable()
        {
            base.OnEnable();
            _gameController.OnTransactionOpened += TransactionOpenedHandler;
            _gameController.OnTransactionClosed += TransactionClosedHandler;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            _gameController.OnTransactionOpened -= TransactionOpenedHandler;
            _gameController.OnTransactionClosed -= TransactionClosedHandler;
        }

        protected override void Awake()
        {
            base.Awake();
            _defaultSpriteId = _sprite.spriteId;
        }

        protected abstract void TransactionOpenedHandler();

        protected abstract void TransactionClosedHandler();

        protected void SetButtonState(bool state)
        {
            Collider.enabled = state;
            // A disabled button switches to sprite id 68 and cannot be clicked because its
            // collider is off.
            _sprite.SetSprite(state ? _defaultSpriteId : 68);
        }
    }

    /// <summary>
    /// Open buttons start enabled and are disabled for as long as a trade is open.
    /// </summary>
    public abstract class AbstractExchangeOpenTransactionButton : AbstractExchangeButton
    {
        protected override void Awake()
        {
            base.Awake();
            SetButtonState(true);
        }

        protected override void TransactionOpenedHandler()
        {
            SetButtonState(false);
        }

        protected override void TransactionClosedHandler()
        {
            SetButtonState(true);
        }
    }

    /// <summary>
    /// Starts disabled and is enabled only while a trade is open.
    /// </summary>
    public class ExchangeCloseTransactionButton : AbstractExchangeButton
    {
        protected override void Awake()
        {
            base.Awake();
            SetButtonState(false);
        }

        protected override void TransactionOpenedHandler()
        {
            SetButtonState(true);           
        }

        protected override void TransactionClosedHandler()
        {
            SetButtonState(false);
        }

        protected override void ButtonAction()
        {
            _gameController.CloseTransaction();
        }
    }

    public class ExchangeOpenTransactionBuyButton : AbstractExchangeOpenTransactionButton
    {
        protected override void ButtonAction()
        {
            _gameController.OpenBuyTransaction();
        }
    }

    public class ExchangeOpenTransactionSellButton : AbstractExchangeOpenTransactionButton
    {
        protected override void ButtonAction()
        {
            _gameController.OpenSellTransaction();
        }
    }
}
