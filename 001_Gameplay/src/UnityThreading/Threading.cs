/*
 * Three task ordering policies: never reorder, reorder when a task is added, or reorder when tasks
 * are executed. A handler delegate receives the Task that ended.
 */
using UnityEngine;

namespace UnityThreading
{
    public enum TaskSortingSystem
    {
        NeverReorder,

        ReorderWhenAdded,

        ReorderWhenExecuted,
    }

    public delegate void TaskEndedEventHandler(Task sender);
}
