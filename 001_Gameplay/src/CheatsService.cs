/*
 * Reports cheats as available; because CheatsAvailable is the constant true, the property is true
 * in every build.
 */
using UnityEngine;

public class CheatsService
{
    public bool IsCheatsAvailable
    {
        get
        {
            return Debug.isDebugBuild || CheatsAvailable;
        }
    }

    public const bool CheatsAvailable = true;
}
