using GalaSoft.MvvmLight;
using Common.SmartePDSService;

namespace Common
{
    /// <summary>
    /// The base of the screens' view models: MVVM Light's change notification and the business
    /// process that the screen was opened for.
    /// </summary>
    public class VMbase : ViewModelBase
    {
        private dbmlBusinessProcessList _CurrentItem;

        public dbmlBusinessProcessList CurrentItem
        {
            get { return _CurrentItem; }
            set { _CurrentItem = value; RaisePropertyChanged("CurrentItem"); }
        }
    }
}
