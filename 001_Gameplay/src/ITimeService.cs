/*
 * Current time exposed three ways; ProjectInstaller binds LocalTimeService to it.
 */
using System;

public interface ITimeService
{
    DateTime CurrentTime { get; }

    DateTime CurrentDateTime { get; }

    DateTime CurrentDay { get; }
}
