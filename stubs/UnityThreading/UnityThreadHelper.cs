// Stand-in for Unity Thread Helper's UnityThreadHelper: holds the main thread's Dispatcher and a DontDestroyOnLoad runner object whose Update drains it each engine frame.
using System.Threading;
using UnityEngine;
using UnityThreading;

public class UnityThreadHelper : MonoBehaviour
{
    private static Dispatcher dispatcher;
    private static int mainThreadId;
    private static UnityThreadHelper runner;

    // Creates the main dispatcher on the first call (that thread counts as the main thread) and
    // re-creates the runner object when the engine has destroyed it.
    public static void EnsureHelper()
    {
        if (dispatcher == null)
        {
            mainThreadId = Thread.CurrentThread.ManagedThreadId;
            dispatcher = new Dispatcher();
        }
        if (runner == null && Thread.CurrentThread.ManagedThreadId == mainThreadId)
        {
            var go = new GameObject("[UnityThreadHelper]");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<UnityThreadHelper>();
        }
    }

    public static Dispatcher Dispatcher
    {
        get
        {
            EnsureHelper();
            return dispatcher;
        }
    }

    private void Update()
    {
        dispatcher.ProcessTasks();
    }
}
