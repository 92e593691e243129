/*
 * Base for clickable karaoke objects. Outside the tutorial every object can be clicked; inside it,
 * only those whose IsTutorialClickable flag has been set.
 */
using UnityEngine;
using Zenject;

namespace MiniGames.Karaoke
{
    public abstract class AbstractKaraokeClickableObject : MonoBehaviour
    {
        [Inject] protected readonly KaraokeGameController _gameController;
        
        public abstract void Click();

        public bool IsClickable => !_gameController.IsTutorialMode || IsTutorialClickable;
        
        [HideInInspector] public bool IsTutorialClickable;
    }
}
