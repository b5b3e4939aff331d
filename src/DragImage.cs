/*
 * Declares P/Invoke entry points into comctl32.dll for the Win32 image-list drag sequence:
 * ImageList_BeginDrag starts it, DragEnter, DragMove and DragLeave show, move and hide the image,
 * and ImageList_EndDrag ends it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CaltaZa
{
    class DragImage
    {
        [DllImport("comctl32.dll")]
        public static extern bool ImageList_BeginDrag(IntPtr imageList, int index, int x, int y);

        [DllImport("comctl32.dll")]
        public static extern void ImageList_EndDrag();

        [DllImport("comctl32.dll")]
        public static extern bool ImageList_DragEnter(IntPtr window, int x, int y);

        [DllImport("comctl32.dll")]
        public static extern bool ImageList_DragLeave(IntPtr window);

        [DllImport("comctl32.dll")]
        public static extern bool ImageList_DragMove(int x, int y);

        [DllImport("comctl32.dll")]
        public static extern bool ImageList_Destroy(IntPtr imgaeList);

        /// <summary>
        /// Returns a handle to a new image list, which the caller releases with ImageList_Destroy.
        /// </summary>
        [DllImport("comctl32.dll")]
        public static extern IntPtr ImageList_Merge(IntPtr imgaeList1, int index1, IntPtr imageList2, int index2, int x, int y);

    }
}
