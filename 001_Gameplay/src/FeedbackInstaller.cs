/*
 * Binds T as the FeedbackController and as IInitializable so its Initialize runs, and binds
 * checker A to its interfaces and itself, both as singletons.
 */
using Feedback;
using Zenject;

public class FeedbackInstaller<T, A> : Installer<FeedbackInstaller<T, A>>
    where T : FeedbackController
    where A : IFeedbackRequestChecker
{
    public override void InstallBindings()
    {
        Container
            .Bind(typeof(IInitializable), typeof(FeedbackController))
            .To<T>()
            .AsSingle();

        Container
            .BindInterfacesAndSelfTo<A>()
            .AsSingle();
    }
}
