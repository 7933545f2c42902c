/*
 * Extension that reports whether a GameObject is active in the hierarchy, so an inactive parent
 * makes it false too.
 */
using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// Gets the current active state of the GameObject.
    /// </summary>
    /// <param name="target">Target.</param>
    /// <returns><c>true</c>, if the GameObject is active in the hierarchy, <c>false</c> otherwise.</returns>
    public static bool GetActive(this GameObject target)
    {
        return target.activeInHierarchy;
    }
}
