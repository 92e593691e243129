/*
 * Log severity levels, numbered in steps of two from Error upward.
 */
using UnityEngine;


namespace LogSystem
{
    public enum LogType
    {
        Error = 0,
        Assert = 2,
        Warning = 4,
        Log = 6,
        Exception = 8,
    }
}
