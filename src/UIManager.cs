using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stack of open window canvases; the last one set to front is on top.
/// </summary>
public static class UIManager
{
    static List<Canvas> windows = new List<Canvas>();

    public static bool isTopWindow(Canvas canvas)
    {
        return windows.Count > 0 && windows[windows.Count - 1] == canvas;
    }

    public static void SetToFront(Canvas canvas)
    {
        windows.Remove(canvas);
        int order = 0;
        foreach (Canvas window in windows)
        {
            order = System.Math.Max(order, window.sortingOrder + 1);
        }
        canvas.sortingOrder = order;
        windows.Add(canvas);
    }

    public static void Remove(Canvas canvas)
    {
        windows.Remove(canvas);
    }
}
