// Stand-in for the Windows DLL user32: the managed half of libuser32stub.so (see user32.c).
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace User32Stub
{
    /// <summary>
    /// Answers the list box messages the control sends from the real selection of the ListBox
    /// whose handle it gets.
    /// </summary>
    public static class NativeMethods
    {
        const int LB_GETSELCOUNT = 0x190;
        const int LB_GETSELITEMS = 0x191;

        public static int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam)
        {
            ListBox Control = System.Windows.Forms.Control.FromHandle(hWnd) as ListBox;
            if (Control == null)
                return -1;
            if (msg == LB_GETSELCOUNT)
                return Control.SelectedIndices.Count;
            if (msg != LB_GETSELITEMS)
                return -1;
            // Writes up to wParam indices into the buffer at lParam and returns how many it wrote.
            int Count = Math.Min(wParam, Control.SelectedIndices.Count);
            for (int Index = 0; Index < Count; Index++)
                Marshal.WriteInt32(lParam, Index * 4, Control.SelectedIndices[Index]);
            return Count;
        }
    }
}
