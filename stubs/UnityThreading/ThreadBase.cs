// Stand-in for Unity Thread Helper's ThreadBase (UnityThreading): runs the subclass's Do() on a real background thread, stepping the enumerator it returns until it ends or Exit() is called.
using System.Collections;
using System.Threading;

namespace UnityThreading
{
    public abstract class ThreadBase
    {
        protected readonly ManualResetEvent exitEvent = new ManualResetEvent(false);

        private readonly string name;
        private Thread thread;

        protected ThreadBase(string threadName, Dispatcher targetDispatcher, bool autoStartThread)
        {
            name = threadName;
            if (autoStartThread)
                Start();
        }

        public void Start()
        {
            exitEvent.Reset();
            thread = new Thread(Run) { Name = name, IsBackground = true };
            thread.Start();
        }

        public void Exit()
        {
            exitEvent.Set();
        }

        private void Run()
        {
            IEnumerator steps = Do();
            if (steps == null)
                return;
            while (!exitEvent.WaitOne(0) && steps.MoveNext())
            {
            }
        }

        protected abstract IEnumerator Do();
    }
}
