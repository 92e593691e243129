/*
 * Tracks progress of one achievement. Init must run before Inc, because it loads the achievement
 * settings and the saved record from the service. Inc adds to the saved counter and marks each
 * reached level as ready to receive, then saves the user.
 */
using System.Linq;
using UserData.Saves;
using GameSettings;
using Zenject;

namespace UserData.Achivements
{
    public class AchivementCounter
    {
        public AchivementId AchivementId { get; private set; }
        
        [Inject] private readonly User _user;
        [Inject] private readonly AchivementsService _achivementsService;
        
        private Achivement _achivement;
        private UserAchivement _achivementSaves;

        public AchivementCounter(AchivementId achivementId)
        {
            AchivementId = achivementId;
        }

        public void Init()
        {
            _achivement = _achivementsService.GetAchivementSetings(AchivementId);
            _achivementSaves = _achivementsService.GetAchivementSaves(AchivementId);
        }
        
        public void Inc(int count)
        {
            _achivementSaves.Counter += count;
            // Only levels the service reports as empty for this step are checked. The break
            // assumes these levels come in order of rising Count. For example, a counter of 5
            // raised by 3 gives 8; with levels at 5 and 10, the first is marked ready and the loop
            // stops at 10.
            foreach (var level in _achivement.Levels.Where(a => _achivementsService.IsAchivementStepEmpty(AchivementId, a.StepId)))
            {
                if (_achivementSaves.Counter < level.Count)
                {
                    break;
                }
                _achivementsService.ReadyToReceive(_achivementSaves, level.StepId);
            }

            _user.Save();
        }
    }
}
