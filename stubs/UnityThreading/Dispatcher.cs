// Stand-in for Unity Thread Helper's Dispatcher (UnityThreading): a queue of actions that the thread owning it runs in order; the main thread's one is drained each engine frame by UnityThreadHelper.
using System;
using System.Collections.Generic;

namespace UnityThreading
{
    public class Dispatcher
    {
        [ThreadStatic]
        private static Dispatcher current;

        private readonly Queue<Task> queue = new Queue<Task>();

        public Dispatcher()
        {
            if (current == null)
                current = this;
        }

        public static Dispatcher Current
        {
            get
            {
                if (current == null)
                    throw new InvalidOperationException("No Dispatcher found for the current thread.");
                return current;
            }
        }

        public static Dispatcher CurrentNoThrow
        {
            get { return current; }
        }

        public Task Dispatch(Action action)
        {
            var task = new Task(action);
            lock (queue)
                queue.Enqueue(task);
            return task;
        }

        // Runs the actions queued before this call; actions queued while it runs wait for the next call.
        public void ProcessTasks()
        {
            int count;
            lock (queue)
                count = queue.Count;
            for (int i = 0; i < count; i++)
            {
                Task task;
                lock (queue)
                    task = queue.Dequeue();
                task.Run();
            }
        }
    }
}
