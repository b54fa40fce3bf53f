/*
 * Saves and restores a window's position, size and show state as an XML string. GetPlacement asks
 * Win32 for the window's WINDOWPLACEMENT and serializes the struct to UTF-8 XML. SetPlacement
 * deserializes such text and hands the struct back to Win32. The structs use sequential layout so
 * they match the native layout for P/Invoke, and their public fields are what XmlSerializer writes
 * out. Both methods share one static encoding and one serializer, so GetPlacement's output is the
 * form SetPlacement expects.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.IO;
using System.Xml.Serialization;

namespace WELTAREL.PrintPreview.UI.WindowPlacement
{
    // RECT structure required by WINDOWPLACEMENT structure
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        /// <summary>
        /// These fields are edge coordinates in the native RECT order. Right and Bottom are edges,
        /// not a width and height.
        /// </summary>
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public RECT(int left, int top, int right, int bottom)
        {
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int X;
        public int Y;

        public POINT(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }
    }

    /// <summary>
    /// The Win32 WINDOWPLACEMENT structure: show state and positions of a window.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct WINDOWPLACEMENT
    {
        /// <summary>
        /// SetPlacement sets length to the struct size after deserializing, instead of trusting the
        /// value stored in the XML.
        /// </summary>
        public int length;
        public int flags;
        /// <summary>
        /// Holds a Win32 show command. SetPlacement turns minimized (2) into normal (1) before
        /// using it.
        /// </summary>
        public int showCmd;
        public POINT ptMinPosition;
        public POINT ptMaxPosition;
        public RECT rcNormalPosition;
    }

    public static class WindowPlacement
    {
        // Win32 constants
        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;

        // Win32 P/Invoke declarations
        [DllImport("user32.dll")]
        private static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        private static extern bool GetWindowPlacement(IntPtr hWnd, out WINDOWPLACEMENT lpwndpl);

        // It passes the window handle and the serialized window placement to the OS.
        public static void SetPlacement(IntPtr windowHandle, string placementXml)
        {
            // A null or empty string means nothing was saved, so the window keeps its current
            // placement.
            if (string.IsNullOrEmpty(placementXml))
            {
                return;
            }

            byte[] xmlBytes = encoding.GetBytes(placementXml);

            // XmlSerializer reports malformed or mismatched XML as InvalidOperationException. That
            // exception is swallowed, leaving the window where it is.
            try
            {
                WINDOWPLACEMENT placement;
                using (MemoryStream memoryStream = new MemoryStream(xmlBytes))
                {
                    placement = (WINDOWPLACEMENT)serializer.Deserialize(memoryStream);

                }
                // The flags value from the XML is discarded and replaced with 0.
                placement.length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
                placement.flags = 0;
                // A window saved while minimized reopens in its normal state (2 becomes 1). Other
                // states, such as maximized, pass through unchanged.
                placement.showCmd = (placement.showCmd == SW_SHOWMINIMIZED ? SW_SHOWNORMAL : placement.showCmd);
                SetWindowPlacement(windowHandle, ref placement);

            }
            catch (InvalidOperationException) { }
        }

        // It passes the window handle to the OS and gets back the window placement information.
        public static string GetPlacement(IntPtr windowHandle)
        {
            WINDOWPLACEMENT placement = new WINDOWPLACEMENT();
            placement.length = 0;
            GetWindowPlacement(windowHandle, out placement);

            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Bytes are written as UTF-8 and decoded with the same UTF-8 encoding that
                // SetPlacement uses to re-encode the string.
                using (XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
                {
                    serializer.Serialize(xmlTextWriter, placement);
                    byte[] xmlBytes = memoryStream.ToArray();
                    return encoding.GetString(xmlBytes);
                }
            }
        }

        /// <summary>
        /// A single serializer for WINDOWPLACEMENT is built once and reused by both methods.
        /// </summary>
        static Encoding encoding = new UTF8Encoding();
        static XmlSerializer serializer = new XmlSerializer(typeof(WINDOWPLACEMENT));

    }
}
