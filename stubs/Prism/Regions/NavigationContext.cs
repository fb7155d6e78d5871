// Stand-in for Prism 4 (not served by any registry): only Uri and Parameters (Prism's navigation service is left out).
using System;

namespace Microsoft.Practices.Prism.Regions
{
    public class NavigationContext
    {
        public NavigationContext(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException("uri");
            Uri = uri;
            Parameters = new UriQuery(GetQuery(uri));
        }

        public Uri Uri { get; private set; }

        public UriQuery Parameters { get; private set; }

        /// <summary>The view name: the path of the uri without leading '/' and without the query.</summary>
        internal static string GetViewName(Uri uri)
        {
            string path = uri.IsAbsoluteUri ? uri.AbsolutePath : uri.OriginalString;
            int question = path.IndexOf('?');
            if (question >= 0)
                path = path.Substring(0, question);
            return Uri.UnescapeDataString(path.Trim('/'));
        }

        internal static string GetQuery(Uri uri)
        {
            if (uri.IsAbsoluteUri)
                return uri.Query;
            int question = uri.OriginalString.IndexOf('?');
            return question < 0 ? string.Empty : uri.OriginalString.Substring(question + 1);
        }
    }
}
