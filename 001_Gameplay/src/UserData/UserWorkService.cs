/*
 * Tracks the user's job, stored in the user's work data. It turns energy spent into pending pay
 * and pays it into the wallet. It also answers which jobs are unlocked by activity level and
 * whether a better-paid one is open. UserWalletService calls SpentEnergy whenever energy drops.
 * Each full 60 points sets the payroll flag and raises OnSalary. RecieptSalary then clears the
 * flag and adds the salary through the wallet's Money setter, and start-up code calls it when the
 * flag is still set.
 */
using System.Linq;
using GameSettings;
using UnityEngine;
using Zenject;
using System;

namespace UserData
{
    public class UserWorkService
    {
        /// <summary>
        /// Energy that must be spent to earn one payout.
        /// </summary>
        private const int EnergyToSalary = 60;
        
        [Inject] private readonly User _user;
        [Inject] private readonly Settings _settings;
        [Inject] private readonly UserWalletService _userWalletService;
        [Inject] private readonly UserActivitiesService _userActivitiesService;
        
        
        public event Action OnChangeWork = () => { };
        public event Action OnSalary = () => { };
        
        
        public string UserWorkId => _user.Work.WorkId;

        public WorkSettings UserWorkSettings => _settings.WorksSettings.Works.FirstOrDefault(a => a.Id == UserWorkId);


        public int CurrentSalary
        {
            get
            {
                WorkSettings workSettings = _settings.WorksSettings.Works.FirstOrDefault(a => a.Id == UserWorkId);
                
                // Without matching settings the salary is 0.
                return workSettings == null ? 0 : workSettings.Salary;
            }
        }


        /// <summary>
        /// Fraction of progress toward the next payout. For example, 45 spent gives 0.75.
        /// </summary>
        public float ProgressToSalary => Mathf.Clamp01((float) _user.Work.EnergySpent / EnergyToSalary);

        public bool IsPayroll => _user.Work.IsPayroll;


        public void SetWork(WorkSettings workSettings)
        {
            // Choosing the current job again does nothing, so OnChangeWork fires only on a real
            // change.
            if (string.Equals(_user.Work.WorkId, workSettings.Id)) 
                return;
            
            _user.Work.WorkId = workSettings.Id;
            _user.Save();
            OnChangeWork.Invoke();
        }

        public void SpentEnergy(int count)
        {
            // Energy spent while the work id is empty does not build pay.
            if (UserWorkId == string.Empty)
                return;
            
            _user.Work.EnergySpent += count;

            if (_user.Work.EnergySpent >= EnergyToSalary)
            {
                // The excess carries over. For example, 55 plus 8 gives 63, which sets the payroll
                // flag and leaves 3.
                _user.Work.EnergySpent -= EnergyToSalary;
                _user.Work.IsPayroll = true;
                OnSalary.Invoke();
            }
            
            _user.Save();
        }

        public void RecieptSalary(bool isDoubled = false)
        {
            _user.Work.IsPayroll = false;
            // Goes through the Money setter, so the gain also counts toward achievements and
            // analytics. Passing true pays double.
            _userWalletService.Money += CurrentSalary * (isDoubled ? 2 : 1);
            _user.Save();
        }

        public bool IsNewsPaperShowed(string workId)
        {
            return _user.Work.ShowedNewsPapers.Contains(workId);
        }

        public void SetNewsPaperShowed(string workId)
        {
            if(IsNewsPaperShowed(workId))
                return;
            
            _user.Work.ShowedNewsPapers.Add(workId);
            _user.Save();
        }

        public bool IsWorkOpened(string workId)
        {
            WorkSettings workSettings = _settings.WorksSettings.Works.FirstOrDefault(a => a.Id == workId);

            return workSettings != null && IsWorkOpened(workSettings);
        }

        public bool IsWorkOpened(WorkSettings workSettings)
            => _userActivitiesService.GetActivityLevel(workSettings.UserActivityType) >= workSettings.UnlockLevel;

        public bool BestWorkAvailable() => GetBestWork() != null;
        
        /// <summary>
        /// Returns the last job in settings order that is unlocked and pays more than the current
        /// job, or null if there is none.
        /// </summary>
        public WorkSettings GetBestWork()
            => _settings.WorksSettings.Works.LastOrDefault(a => IsWorkOpened(a) && a.Salary > CurrentSalary);
    }
}
