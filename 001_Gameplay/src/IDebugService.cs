/*
 * Tagged or colored log calls; DebugService is bound to them in ProjectInstaller.
 */
using UnityEngine;

public interface IDebugService
{
    void Log(string message, Color color);

    void Log(string tag, string message);

    void Log(string tag, string message, Color color);
}
