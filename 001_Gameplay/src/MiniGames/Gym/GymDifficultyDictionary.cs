/*
 * Builds the five gym difficulty levels when Zenject calls Initialize, creating each through the
 * container so that their injected fields are filled.
 */
using System.Collections.Generic;
using Zenject;

namespace MiniGames.Gym
{
    public class GymDifficultyDictionary : AbstractMiniGameDifficultyDictionary<GymDifficulty>, IInitializable
    {
        protected override MiniGameId _miniGameId
        {
            get { return MiniGameId.gym; }
        }
		 
		[Inject] private readonly DiContainer _diContainer;

		public void Initialize()
		{
			// The arguments follow the GymDifficulty constructor order: id, weight, delay in
			// seconds, clicks needed and health bonus. The delay shrinks from 0.8 to 0.5 while
			// clicks rise from 10 to 30.
			_difficulties = new List<GymDifficulty>()
			{
				_diContainer.Instantiate<GymDifficulty>(new object[] {MiniGameDifficultyId.difficulty1, 20,  0.8f,  10, 3}),
				_diContainer.Instantiate<GymDifficulty>(new object[] {MiniGameDifficultyId.difficulty2, 40,  0.7f,  15, 5}), 
				_diContainer.Instantiate<GymDifficulty>(new object[] {MiniGameDifficultyId.difficulty3, 60,  0.65f, 20, 7}), 
				_diContainer.Instantiate<GymDifficulty>(new object[] {MiniGameDifficultyId.difficulty4, 80,  0.6f,  25, 9}), 
				_diContainer.Instantiate<GymDifficulty>(new object[] {MiniGameDifficultyId.difficulty5, 100, 0.5f,  30, 12})
			};
		}
    }
}
