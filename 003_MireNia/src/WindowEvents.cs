/*
 * Provides custom minimize and maximize behaviour for WPF windows. Minimize calls the native
 * user32 ShowWindow on the window's handle through the Win32 wrapper. Maximize does not use the
 * system maximized state. It saves the window's bounds and resizes it to fill the working area of
 * its screen, and the next call puts the saved bounds back. The saved bounds live in the instance,
 * so each window needs its own WindowEvent.
 */
using System;

using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace MireNia
{
    public class WindowEvent
    {
         #region Public Static Members
        public static Window Instance;

        #endregion

        #region Private Members

        /// <summary>
        /// Flips on every Maximize call; it starts false, so the first call enlarges.
        /// </summary>
        private bool isMaximized = false;
        private bool isMinimized = false;
        /// <summary>
        /// Location and size saved by the enlarging call and restored by the next one.
        /// </summary>
        private Point oldLocation;
        private Size oldSize;

        #endregion

        #region Public Functions

        #region Window Event Handlers

        public void Minimize(Window thisWindow)
        {
            // The HWND comes from the window's HwndSource; if isMinimized is set, the window is
            // shown normally instead of minimized.
            if (isMinimized == true)
            {
                HwndSource hwndSource = PresentationSource.FromVisual(thisWindow) as HwndSource;
                WindowEvent.ShowNormal(hwndSource.Handle);
            }
            else
            {
                HwndSource hwndSource = PresentationSource.FromVisual(thisWindow) as HwndSource;
                WindowEvent.ShowMinimized(hwndSource.Handle);
            }
            
        }

        /// <summary>
        /// Toggles between the working area of the screen holding the window and the bounds saved
        /// on the previous call. The working area leaves out the taskbar; its pixels are turned
        /// into the window's device-independent units.
        /// </summary>
        public void Maximize(Window thisWindow)
        {
            if(isMaximized==true)
            {
                thisWindow.Left = oldLocation.X;
                thisWindow.Top = oldLocation.Y;
                thisWindow.Width = oldSize.Width;
                thisWindow.Height = oldSize.Height;
            }
            else
            {
                // Bounds are saved before they are overwritten; restoring later uses exactly these
                // values.
                oldLocation = new Point(thisWindow.Left, thisWindow.Top);
                oldSize = new Size(thisWindow.Width, thisWindow.Height);

                HwndSource handle = PresentationSource.FromVisual(thisWindow) as HwndSource;
                // Screen.FromHandle picks the monitor holding most of the window, and WorkingArea
                // excludes the taskbar.
                System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromHandle(handle.Handle);
                System.Windows.Media.Matrix fromDevice = handle.CompositionTarget.TransformFromDevice;
                Point topLeft = fromDevice.Transform(new Point(screen.WorkingArea.Left, screen.WorkingArea.Top));
                // Device pixels are converted to device-independent units. At 144 DPI the matrix
                // scales by 96/144, so a 1920x1040 working area becomes 1280x693.33.
                Vector size = fromDevice.Transform(new Vector(screen.WorkingArea.Width, screen.WorkingArea.Height));
                thisWindow.Left = topLeft.X;
                thisWindow.Width = size.X;
                thisWindow.Top = topLeft.Y;
                thisWindow.Height = size.Y;
            }
            // The flag is toggled after both branches, so calls alternate between enlarging and
            // restoring.
            isMaximized = !isMaximized;
        }
        #endregion

        #endregion

        #region Private Functions

        static void ShowMinimized(IntPtr handle)
        {
            
            Win32.ShowWindow(handle, Win32.WindowShowStyle.ShowMinimized);
        }

        static void ShowNormal(IntPtr handle)
        {

            Win32.ShowWindow(handle, Win32.WindowShowStyle.Show);
        }
       
        #endregion  
    }

    internal class Win32
    {
        /// <summary>
        /// The values are the nCmdShow codes that user32 ShowWindow takes, so several names share
        /// the same number (Maximize and ShowMaximized are both 3).
        /// </summary>
        public enum WindowShowStyle : uint
        {
            ForceMinimized = 11,
            Hide = 0,
            Maximize = 3,
            Minimize = 6,
            Restore = 9,
            Show = 5,
            ShowDefault = 10,
            ShowMaximized = 3,
            ShowMinimized = 2,
            ShowMinNoActivate = 7,
            ShowNoActivate = 8,
            ShowNormal = 1,
            ShowNormalNoActivate = 4,
        }
        /// <summary>
        /// ShowWindow's return value reports whether the window was visible before the call, not
        /// success; the callers here ignore it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, WindowShowStyle nCmdShow);
    }
}
