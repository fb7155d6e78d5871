using FICModule.ViewModels;

namespace FICModule.Views
{
    /// <summary>
    /// The ration card suspension screen. It has no view model of its own: it is the deactivation
    /// screen over the deactivation view model, opened for the suspension business process. It is a
    /// class of its own so that navigation finds it by its registered name.
    /// </summary>
    public class RationCardSuspensionView : RationCardDeactivationView
    {
        public RationCardSuspensionView(RationCardDeactivationViewModel ViewModel)
            : base(ViewModel)
        {
        }
    }
}
