/*
 * Saves a window's restored position and show state to a small XML string and applies such a
 * string back, using the Win32 GetWindowPlacement and SetWindowPlacement calls. Only showCmd and
 * the normal rectangle are stored; the flags and the minimized and maximized positions are not
 * written.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace SimplyFile.UI
{
    internal static class WindowPlacement
    {
        internal static string GetPlacement(IntPtr windowHandle)
        {
            // Win32 requires length to hold the struct size before the call; with these fields
            // that is 11 four-byte ints, or 44 bytes.
            WINDOWPLACEMENT placement = new WINDOWPLACEMENT { length = Marshal.SizeOf(typeof(WINDOWPLACEMENT)) };
            GetWindowPlacement(windowHandle, ref placement);
            // For example, the result looks like: <WindowPlacement showCmd="1" left="100" top="50"
            // right="900" bottom="650" />.
            return new XElement("WindowPlacement",
                new XAttribute("showCmd", placement.showCmd),
                new XAttribute("left", placement.normalPosition.Left),
                new XAttribute("top", placement.normalPosition.Top),
                new XAttribute("right", placement.normalPosition.Right),
                new XAttribute("bottom", placement.normalPosition.Bottom)).ToString();
        }

        internal static void SetPlacement(IntPtr windowHandle, string placementXml)
        {
            // Null or empty input leaves the window as it is, which covers the case of no saved
            // file yet.
            if (string.IsNullOrEmpty(placementXml))
            {
                return;
            }

            // Malformed XML makes Parse throw, and casting a missing attribute to int throws
            // ArgumentNullException, so a partial file fails here rather than being applied.
            XElement xml = XElement.Parse(placementXml);
            WINDOWPLACEMENT placement = new WINDOWPLACEMENT
            {
                length = Marshal.SizeOf(typeof(WINDOWPLACEMENT)),
                showCmd = (int)xml.Attribute("showCmd"),
                normalPosition = new RECT
                {
                    Left = (int)xml.Attribute("left"),
                    Top = (int)xml.Attribute("top"),
                    Right = (int)xml.Attribute("right"),
                    Bottom = (int)xml.Attribute("bottom")
                }
            };
            SetWindowPlacement(windowHandle, ref placement);
        }

        /// <summary>
        /// Sequential layout keeps the field order equal to the native struct; reordering fields
        /// would break marshaling.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Field order and types must match the native WINDOWPLACEMENT exactly, since it is passed
        /// by reference to user32.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WINDOWPLACEMENT
        {
            public int length;
            public int flags;
            public int showCmd;
            public POINT minPosition;
            public POINT maxPosition;
            public RECT normalPosition;
        }

        [DllImport("user32.dll")]
        private static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);
    }
}
