// Stand-in for Prism 4 (not served by any registry): FICModule only has it injected; a shell navigates with it.
using System;

namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionManager
    {
        /// <summary>Navigates the region to "ViewName?key=value&amp;..."; throws InvalidOperationException on failure.</summary>
        void RequestNavigate(string regionName, string source);

        void RequestNavigate(string regionName, Uri source);

        /// <summary>As above, but reports the outcome (true = navigated) to <paramref name="navigationCallback"/> instead of throwing.</summary>
        void RequestNavigate(string regionName, Uri source, Action<bool> navigationCallback);
    }
}
