// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System;
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);

    /// <summary>What the grid does about an invalid row.</summary>
    public enum ExceptionMode
    {
        DisplayError,
        ThrowException,
        NoAction,
        Ignore
    }

    public class InvalidRowExceptionEventArgs : RoutedEventArgs
    {
        public InvalidRowExceptionEventArgs()
            : base(TableView.InvalidRowExceptionEvent)
        {
        }

        public ExceptionMode ExceptionMode { get; set; }

        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((InvalidRowExceptionEventHandler)genericHandler)(genericTarget, this);
        }
    }
}
