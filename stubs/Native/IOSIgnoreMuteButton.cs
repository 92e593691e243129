// Stand-in for the iOS mute-switch helper: records that the game's sounds should play even with the ring/silent switch on (this host has no such switch).
public static class IOSIgnoreMuteButton
{
    public static bool IgnoresMuteButton { get; private set; }

    public static void SetIgnoreMuteButton()
    {
        IgnoresMuteButton = true;
    }
}
