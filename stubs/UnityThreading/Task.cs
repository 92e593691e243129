// Stand-in for Unity Thread Helper's Task (UnityThreading): one queued action that a Dispatcher runs once.
using System;

namespace UnityThreading
{
    public class Task
    {
        private readonly Action action;

        public Task(Action action)
        {
            this.action = action;
        }

        public bool HasEnded { get; private set; }

        public void Run()
        {
            try
            {
                action();
            }
            finally
            {
                HasEnded = true;
            }
        }
    }
}
