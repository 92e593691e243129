/*
 * A debug component that spins the barrel and ball directly when Space is pressed. It involves no
 * bets, wallet or result handling.
 */
using UnityEngine;

namespace MiniGames.Roulette
{
    public class RouletteTest : MonoBehaviour
    {
        [SerializeField] private RouletteBarrel _roulette;
        [SerializeField] private RouletteBall _ballParent;
        
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                Spin();
            }
        }

        private void Spin()
        {
            _roulette.Spin();
            _ballParent.Spin();
        }
    }
}
