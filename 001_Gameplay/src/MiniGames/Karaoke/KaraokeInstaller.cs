/*
 * Binds the karaoke scene's services in Zenject: a tutorial step factory and the difficulty and
 * color dictionaries, each created once by the container, plus the scene's controller,
 * KaraokeCamera and a camera bound with id "GameCamera". These fill the [Inject] fields of the
 * controller and of the strings.
 */
using Tutorial;
using UnityEngine;
using Zenject;

namespace MiniGames.Karaoke
{
    public class KaraokeInstaller : MonoInstaller
    {
        [SerializeField] private KaraokeGameController _karaokeGameController;

        [SerializeField] private Camera _gameCamera;
        
        [SerializeField] private KaraokeCamera _karaokeCamera;

        public override void InstallBindings()
        {
            Container.Bind<TutorialStepFactory>().AsSingle();
            
            Container.Bind<KaraokeGameController>().FromInstance(_karaokeGameController).AsSingle();
            Container.Bind<KaraokeDifficultyDictionary>().AsSingle();
            Container.Bind<KaraokeColorsDictionary>().AsSingle();
            
            Container.Bind<Camera>().WithId("GameCamera").FromInstance(_gameCamera).AsSingle();
            Container.Bind<KaraokeCamera>().FromInstance(_karaokeCamera).AsSingle();
        }
    }
}
