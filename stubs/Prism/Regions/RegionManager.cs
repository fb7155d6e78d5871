// Stand-in for Prism 4's RegionManager (not served by any registry): the RegionName attached property
// on a ContentControl and RequestNavigate, following Prism 4's navigation steps (confirm, navigated-from,
// find or create the view, activate, navigated-to).
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Unity;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// Navigates regions on its own, without the Prism 4 region classes. Each ContentControl given
    /// a RegionName goes into a static map shared by all instances. RequestNavigate looks up the
    /// host and checks that the Unity container has the view name. It then asks the confirm targets
    /// in order, tells the old view it was navigated from, reuses or resolves the view, and sets it
    /// as the host's Content. Last, it tells the new view it was navigated to and reports true.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        /// <summary>XAML: prism:RegionManager.RegionName="MainRegion" on a ContentControl makes it that region's host.</summary>
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager),
                new PropertyMetadata(null, OnRegionNameChanged));

        // Region name -> the ContentControl that shows the region's active view (shared by all RegionManagers).
        private static readonly Dictionary<string, ContentControl> Hosts = new Dictionary<string, ContentControl>();

        private readonly IUnityContainer container;

        // Views already created for each region host, so that navigation can reuse them.
        private readonly Dictionary<ContentControl, List<object>> views = new Dictionary<ContentControl, List<object>>();

        /// <summary>
        /// Prism 4's RegionManager has a parameterless constructor and finds views through its
        /// service locator. This stub needs the Unity container instead, which it uses to check and
        /// resolve views by name.
        /// </summary>
        public RegionManager(IUnityContainer container)
        {
            if (container == null)
                throw new ArgumentNullException("container");
            this.container = container;
        }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            if (regionTarget == null)
                throw new ArgumentNullException("regionTarget");
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        public static string GetRegionName(DependencyObject regionTarget)
        {
            if (regionTarget == null)
                throw new ArgumentNullException("regionTarget");
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var host = d as ContentControl;
            // Prism 4 also accepts other hosts, such as ItemsControl and Selector, through region
            // adapters. This stub throws for anything but a ContentControl.
            if (host == null)
                throw new InvalidOperationException("RegionManager.RegionName can only be set on a ContentControl in this stand-in, not on " + d.GetType().Name + ".");

            var oldName = e.OldValue as string;
            ContentControl registered;
            if (oldName != null && Hosts.TryGetValue(oldName, out registered) && registered == host)
                Hosts.Remove(oldName);

            var newName = e.NewValue as string;
            if (!string.IsNullOrEmpty(newName))
                Hosts[newName] = host;
        }

        public void RequestNavigate(string regionName, string source)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            RequestNavigate(regionName, new Uri(source, UriKind.RelativeOrAbsolute));
        }

        public void RequestNavigate(string regionName, Uri source)
        {
            Navigate(regionName, source, delegate { }, true);
        }

        public void RequestNavigate(string regionName, Uri source, Action<bool> navigationCallback)
        {
            if (navigationCallback == null)
                throw new ArgumentNullException("navigationCallback");
            Navigate(regionName, source, navigationCallback, false);
        }

        private void Navigate(string regionName, Uri source, Action<bool> callback, bool throwOnError)
        {
            if (regionName == null)
                throw new ArgumentNullException("regionName");
            if (source == null)
                throw new ArgumentNullException("source");

            ContentControl host;
            if (!Hosts.TryGetValue(regionName, out host))
            {
                Fail(callback, throwOnError, "No region named '" + regionName + "': set RegionManager.RegionName=\"" + regionName + "\" on a ContentControl first.");
                return;
            }

            string viewName = NavigationContext.GetViewName(source);
            if (viewName.Length == 0 || !container.IsRegistered(typeof(object), viewName))
            {
                Fail(callback, throwOnError, "No view named '" + viewName + "' is registered (RegisterType<Object, " + viewName + ">(\"" + viewName + "\")); navigation to '" + source + "' failed.");
                return;
            }

            var context = new NavigationContext(source);
            object activeView = host.Content;

            ConfirmNavigation(ConfirmTargets(activeView), 0, context, confirmed =>
            {
                if (!confirmed)
                {
                    callback(false);
                    return;
                }

                NotifyNavigationAware(activeView, n => n.OnNavigatedFrom(context));
                object view = FindOrCreateView(host, viewName, context);
                host.Content = view;
                NotifyNavigationAware(view, n => n.OnNavigatedTo(context));
                callback(true);
            });
        }

        private static void Fail(Action<bool> callback, bool throwOnError, string message)
        {
            if (throwOnError)
                throw new InvalidOperationException(message);
            callback(false);
        }

        // Asks each IConfirmNavigationRequest in turn (the view, then its DataContext); goes on only when all say true.
        private static void ConfirmNavigation(List<IConfirmNavigationRequest> targets, int index, NavigationContext context, Action<bool> continuation)
        {
            if (index == targets.Count)
            {
                continuation(true);
                return;
            }

            bool answered = false;
            targets[index].ConfirmNavigationRequest(context, ok =>
            {
                if (answered)
                    return;
                answered = true;
                if (ok)
                    ConfirmNavigation(targets, index + 1, context, continuation);
                else
                    continuation(false);
            });
        }

        private static List<IConfirmNavigationRequest> ConfirmTargets(object view)
        {
            var targets = new List<IConfirmNavigationRequest>();
            foreach (object candidate in ViewAndDataContext(view))
            {
                var confirm = candidate as IConfirmNavigationRequest;
                if (confirm != null)
                    targets.Add(confirm);
            }
            return targets;
        }

        private static void NotifyNavigationAware(object view, Action<INavigationAware> action)
        {
            foreach (object candidate in ViewAndDataContext(view))
            {
                var aware = candidate as INavigationAware;
                if (aware != null)
                    action(aware);
            }
        }

        // The view itself and, when it is a FrameworkElement, its DataContext (each once), as Prism 4 does.
        private static IEnumerable<object> ViewAndDataContext(object view)
        {
            if (view == null)
                yield break;
            yield return view;
            var element = view as FrameworkElement;
            if (element != null && element.DataContext != null && !ReferenceEquals(element.DataContext, view))
                yield return element.DataContext;
        }

        // Reuses a view of that name in the region whose INavigationAware parts accept the request; else creates one.
        private object FindOrCreateView(ContentControl host, string viewName, NavigationContext context)
        {
            List<object> regionViews;
            if (!views.TryGetValue(host, out regionViews))
            {
                regionViews = new List<object>();
                views.Add(host, regionViews);
            }

            foreach (object candidate in regionViews)
            {
                Type type = candidate.GetType();
                if ((type.Name == viewName || type.FullName == viewName) && AcceptsNavigation(candidate, context))
                    return candidate;
            }

            object view = container.Resolve(typeof(object), viewName);
            regionViews.Add(view);
            return view;
        }

        private static bool AcceptsNavigation(object view, NavigationContext context)
        {
            foreach (object candidate in ViewAndDataContext(view))
            {
                var aware = candidate as INavigationAware;
                if (aware != null && !aware.IsNavigationTarget(context))
                    return false;
            }
            return true;
        }
    }
}
