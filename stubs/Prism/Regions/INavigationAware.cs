// Stand-in for Prism 4 (not served by any registry): the navigation callbacks FICModule's view models implement.
using System;

namespace Microsoft.Practices.Prism.Regions
{
    public interface INavigationAware
    {
        /// <summary>True when this existing view should be reused for the navigation request.</summary>
        bool IsNavigationTarget(NavigationContext navigationContext);

        void OnNavigatedTo(NavigationContext navigationContext);

        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    public interface IConfirmNavigationRequest : INavigationAware
    {
        /// <summary>Asked before navigating away; navigation goes on only if the callback receives true.</summary>
        void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback);
    }
}
