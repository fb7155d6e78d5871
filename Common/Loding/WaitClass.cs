using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Loding
{
    /// <summary>The "please wait" window that a screen shows during a long search.</summary>
    public static class WaitClass
    {
        public enum waitwindowopenFlag
        {
            NoneSplash
        }

        /// <summary>The open wait window, or null.</summary>
        public static Window objWaitForm { get; private set; }

        public static void showPleaseWait(waitwindowopenFlag flag)
        {
            if (objWaitForm != null)
            {
                return;
            }
            objWaitForm = new Window
            {
                Content = new TextBlock { Text = "Please wait...", Margin = new Thickness(20) },
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStyle = WindowStyle.None,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ShowInTaskbar = false,
                Topmost = true
            };
            objWaitForm.Show();
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public static void closePleaseWait()
        {
            if (objWaitForm != null)
            {
                objWaitForm.Close();
                objWaitForm = null;
            }
            Mouse.OverrideCursor = null;
        }
    }

    public class WindowLoader
    {
        /// <summary>Closes the wait window when the work that opened it is done.</summary>
        public static void CloseLoder()
        {
            WaitClass.closePleaseWait();
        }
    }
}
