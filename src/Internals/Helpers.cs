/*
 * Holds extension methods that make a WPF window let mouse input pass through or catch it again,
 * by changing Win32 extended styles. It also holds two text scanners that pull a property's value
 * out of raw JSON text without parsing it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Void_Buddy.Internals
{
    public static class Helpers
    {
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_TRANSPARENT = 0x00000020;
        private const int WS_EX_LAYERED = 0x00080000;

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);

        public static void DisableHitTesting(this Window window)
        {
            // The handle is IntPtr.Zero until the window has been given an HWND, so these methods
            // only take effect on a window that has been shown.
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            int value = GetWindowLong(hwnd, GWL_EXSTYLE);
            SetWindowLong(hwnd, GWL_EXSTYLE, value | WS_EX_TRANSPARENT | WS_EX_LAYERED);
        }

        public static void EnableHitTesting(this Window window)
        {
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            int value = GetWindowLong(hwnd, GWL_EXSTYLE);
            // Only the transparent bit is cleared here, so the layered style set by
            // DisableHitTesting stays on.
            SetWindowLong(hwnd, GWL_EXSTYLE, value & ~WS_EX_TRANSPARENT);
        }

        public static string FindPropertyInEntry(string _entry, string _property)
        {
            if (!_entry.ToLower().Contains(_property))
                return string.Empty;

            // Adding the length plus 3 skips the opening quote, the name, the closing quote and
            // the colon. For "Mass":5.2, the start lands on the 5.
            int start = _entry.IndexOf("\"" + _property + "\":", StringComparison.OrdinalIgnoreCase) + (_property.Length + 3);
            int end = _entry.IndexOf(",", start);

            // When no comma follows, IndexOf returns -1 and the difference is negative, so the
            // value ends at the next closing brace instead.
            if (end - start <= 0)
                end = _entry.IndexOf("}", start);

            // The quotes are stripped, so a string value like "abc" comes back as abc.
            return _entry.Substring(start, end - start).Replace("\"", "").Trim();
        }

        public static string FindJsonPropertyInEntry(string _entry, string _property)
        {
            if (!_entry.ToLower().Contains(_property))
                return string.Empty;

            // Returns the whole text from the property's opening quote up to and including the
            // closing bracket, for example "Rings":[...]. A name found only outside an array key
            // returns empty, and an array that is the last property ends at its bracket without a
            // comma.
            int start = _entry.IndexOf("\"" + _property + "\":[", StringComparison.OrdinalIgnoreCase);
            if (start < 0)
                return string.Empty;

            // Adding 1 keeps the bracket in the result. When "]," is missing, -1 + 1 gives 0,
            // which triggers the fallback.
            int end = _entry.IndexOf("],", start) + 1;
            if (end <= 0)
                end = _entry.IndexOf("]", start) + 1;

            return _entry.Substring(start, end - start);
        }
    }
}
