/*
 * A denomination button. Pressing it makes its denomination the table's current pick. Holding it
 * past 0.2 seconds hands off to RouletteCuster to drag a chip, and releasing after that drops the
 * chip. It greys out when unspent money is below its value, showing a not-enough-money popup on
 * press. It highlights when the table reports its denomination as picked.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace MiniGames.Roulette
{
	public class RouletteChipPicker
	: AbstractButton
	{
		[Inject] private readonly PopupManager _popupManager;
		[Inject] private readonly UserData.UserWalletService _userWalletService;
		[Inject] private readonly RouletteTable _table;
		[Inject] private readonly RouletteChipFactory _chipFactory;
		[Inject] private readonly RouletteCuster _custer;
		[Inject] private readonly SoundManager _soundManager;
		[Inject] private readonly RouletteGameController _gameController;
		
		[SerializeField] private RouletteChipPar _chipPar;
		private int _par;
		
		private bool _isClick;
		private bool _isActive;

		private float _onDownTimer;

		[SerializeField]
		private System.Collections.Generic.List<GameObject> _activeSprites = new System.Collections.Generic.List<GameObject>();
		[SerializeField]
		private System.Collections.Generic.List<GameObject> _deactiveSprites = new System.Collections.Generic.List<GameObject>();

		public RouletteChipPar ChipPar => _chipPar;

		protected override void OnEnable()
		{
			base.OnEnable();
			
			_userWalletService.OnMoneyValueChanged += Refresh;
			_table.OnBetChanged += Refresh;
			_table.OnPickChip += PickChipHandler;
			
			_custer.OnStartDrag += StartDragHandler;
			_custer.OnEndDrag += EndDragHandler;
			
			Refresh();
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			_userWalletService.OnMoneyValueChanged -= Refresh;
			_table.OnBetChanged -= Refresh;
			_table.OnPickChip -= PickChipHandler;
			
			_custer.OnStartDrag -= StartDragHandler;
			_custer.OnEndDrag -= EndDragHandler;
		}

		protected override void Awake()
		{
			base.Awake();
			
			// Set in Awake because the Refresh in OnEnable compares against it, and Unity runs
			// Awake first.
			_par = _chipFactory.GetChipParAsInt(_chipPar);
		}

		private void Update()
		{
			// Tutorial mode blocks drags, so a press there only picks the chip.
			if (!_isClick || _gameController.IsTutorialMode)
				return;

			_onDownTimer += Time.deltaTime;
			if (_onDownTimer <= 0.2f)
				return;
			
			// Clearing _isClick marks the drag as started, so Released ends the drag instead of
			// treating it as a tap.
			_custer.StartDrag(this);
			_isClick = false;
		}

		protected override void Presed()
		{
			if (!_isActive)
			{
				_popupManager.ShowPopup(PopupId.NotEnoughMoney);
				return;
			}

			_isClick = true;
			_onDownTimer = 0f;
			_table.PickChip(_chipPar);
			_soundManager.PlaySfx("s_roulette_chooseChip");
		}

		protected override void Released()
		{
			if (!_isActive)
				return;
			
			// A release within 0.2 seconds finds _isClick still set: a plain tap that only picks.
			if (!_isClick)
			{
				_custer.EndDrag();
			}

			_isClick = false;
		}

		private void Refresh()
		{
			// E.g. 40 left after bets against a 50 chip makes the button inactive.
			_isActive = _table.GetAvailableMoney() >= _par;
			_deactiveSprites.ForEach(a => a.SetActive(!_isActive));
		}

		private void PickChipHandler(RouletteChipPar chipPar)
		{
			_activeSprites.ForEach(a => a.SetActive(chipPar == _chipPar));
		}

		private void StartDragHandler()
		{
			// Turned off during any drag so this button's collider cannot catch hits until the
			// drag ends.
			Collider.enabled = false;
		}

		private void EndDragHandler()
		{
			Collider.enabled = true;
		}
	}
}
