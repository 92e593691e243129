/*
 * A preset button that adds its configured _value to the slots bet through BetUpBy.
 */
using UnityEngine;

namespace MiniGames.Slots
{
    public class SlotsBetUpButtons : AbstractButton
    {
        [SerializeField] private SlotsBet _bet;
        [SerializeField] private int _value;

        protected override void ButtonAction()
        {
            _bet.BetUpBy(_value);
        }
    }
}
