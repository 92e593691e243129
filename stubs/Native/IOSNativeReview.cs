// Stand-in for the native store-review helper (IOSNativeReview): each review request is counted and printed as "[Review] request".
using System;

public class IOSNativeReview
{
    public bool IsAvailable
    {
        get { return true; }
    }

    public int RequestCount { get; private set; }

    public void Show()
    {
        RequestCount++;
        Console.WriteLine("[Review] request");
    }
}
