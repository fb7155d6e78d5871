using System.Windows.Controls;
using System.Windows.Data;

namespace Common
{
    /// <summary>The content of a notification: shows the message that is its DataContext.</summary>
    public class NotificationWindow : UserControl
    {
        public NotificationWindow()
        {
            TextBlock message = new TextBlock { TextWrapping = System.Windows.TextWrapping.Wrap };
            message.SetBinding(TextBlock.TextProperty, new Binding());
            Content = message;
        }
    }
}
