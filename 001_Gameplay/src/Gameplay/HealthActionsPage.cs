/*
 * Health page that lists every configured health action, starting at Y -1.78. While enabled, its
 * panels also refresh whenever the user's age changes. The handler is removed again on disable.
 */
using System.Linq;
using UserData;
using Zenject;

namespace Gameplay
{
    public class HealthActionsPage : AbstractActionPage
    {
        [Inject] private readonly UserPersonalityService _userPersonalityService;

        public override int PageId => (int)ScreenHappinessAndHealthPageId.Health;

        protected override void OnEnable()
        {
            base.OnEnable();

            _userPersonalityService.OnAgeChanged += Refresh;
        }

        private void OnDisable()
        {
            _userPersonalityService.OnAgeChanged -= Refresh;
        }

        public override void Init()
        {
            InitScreen(-1.78f, _settings.HealthActionsList.Actions.ToList());
        }
    }
}
