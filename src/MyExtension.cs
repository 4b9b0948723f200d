using UnityEngine;

/// <summary>
/// Small UI helpers.
/// </summary>
public static class MyExtension
{
    /// <summary>
    /// Shows the given UI element.
    /// </summary>
    public static void Open(this Component element)
    {
        element.gameObject.SetActive(true);
    }
}
