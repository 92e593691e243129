/*
 * Time service backed by the device's local clock; CurrentTime is an obsolete alias of
 * CurrentDateTime.
 */
using System;
using UnityEngine;

public class LocalTimeService : ITimeService
{
    [Obsolete("Deprecated, use CurrentDateTime instead")]
    public DateTime CurrentTime { get { return CurrentDateTime; } }

    public DateTime CurrentDateTime { get { return DateTime.Now; } }

    public DateTime CurrentDay { get { return DateTime.Today; } }
}
