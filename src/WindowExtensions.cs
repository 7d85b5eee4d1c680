/*
 * Extends WPF windows with saving and restoring of placement through WindowPlacement, using the
 * native window handle. It also removes the minimize and maximize buttons by clearing window style
 * bits through user32.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using SimplyFile.UI;
using HW = System.Windows.Interop;

static class WindowExtensions
{
    internal static void SetPlacement(this Window window, string xml)
    {
        // WindowInteropHelper.Handle is zero until the window's native source exists, so calls
        // made before then pass a zero handle.
        WindowPlacement.SetPlacement(new HW.WindowInteropHelper(window).Handle, xml);
    }

    internal static string GetPlacement(this Window window)
    {
        return WindowPlacement.GetPlacement(new HW.WindowInteropHelper(window).Handle);
    }

    internal static void HideMinMaxButtons(this Window window)
    {
        var handle = new HW.WindowInteropHelper(window).Handle;
        var current_style = NativeMethods.GetWindowLong(handle, NativeMethods.GWL_STYLE);
        // Reads the current style and clears only the maximize and minimize box bits, leaving
        // every other style bit unchanged.
        NativeMethods.SetWindowLong(handle, NativeMethods.GWL_STYLE, current_style & ~NativeMethods.WS_MAXIMIZEBOX & ~NativeMethods.WS_MINIMIZEBOX);
    }

    private static class NativeMethods
    {
        internal const int GWL_STYLE = -16;
        internal const int WS_MAXIMIZEBOX = 0x10000;
        internal const int WS_MINIMIZEBOX = 0x20000;

        [DllImport("user32.dll")]
        internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll")]
        internal static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
