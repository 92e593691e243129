/*
 * Binds the scene's back and close-app buttons under the ids BackButtonController expects,
 * skipping any left unassigned. It then binds the controller to its interfaces so its Initialize,
 * Tick and Dispose get called, and NonLazy creates it without anyone requesting it.
 */
using UnityEngine;
using Zenject;

public class BackButtonInstaller : MonoInstaller
{
    [SerializeField] protected tk2dUIItem _backButton;
    [SerializeField] protected tk2dUIItem _closeAppButton;

    public override void InstallBindings()
    {
        if (_backButton != null)
        {
            Container
                .Bind<tk2dUIItem>()
                .WithId("BackButton")
                .FromInstance(_backButton)
                .AsSingle();
        }

        if (_closeAppButton != null)
        {
            Container
                .Bind<tk2dUIItem>()
                .WithId("CloseAppButton")
                .FromInstance(_closeAppButton)
                .AsSingle();
        }

        Container
            .BindInterfacesAndSelfTo<BackButtonController>()
            .AsSingle()
            .NonLazy();
    }
}
