using System;
using System.Data.Services.Client;
using System.Reflection;
using System.Windows;
using Common;
using Common.CustomControls;
using Common.ServiceAgent.FICWCFAgent;
using DevExpress.Xpf.Core.ServerMode;
using DevExpress.Xpf.Grid;

namespace FICModule.ChildWindow
{
    /// <summary>
    /// What the module's search windows share (cwActiveSurrenderSearchView, cwRationCardDeactivationSearch,
    /// cwRationCardReActivationSearchView, cwDeactivationHistorySearchView, cwActiveInterIslandSurrenderView):
    /// the overlay of ucChildWindowBase, with the host's SetParent and a ShowHandlerDialog that
    /// first lets the window fill its grid (OnShowing), usually from a data service query in
    /// server mode (FillGrid). Each window's XAML declares this class as its root.
    /// </summary>
    public class cwSearchWindowBase : ucChildWindowBase
    {
        protected FICWCFagent AgentFIC = new FICWCFagent();

        /// <summary>The parent is the element the window is shown over, usually the grid that holds it.</summary>
        public void SetParent(UIElement parent)
        {
            SetWindowParent(parent);
        }

        /// <summary>
        /// Fills the window (OnShowing), shows it over the parent and blocks the caller until
        /// HideHandlerDialog. Returns false: the host reads what it needs from the window itself.
        /// </summary>
        public bool ShowHandlerDialog()
        {
            OnShowing();
            ShowWindow(null);
            return false;
        }

        /// <summary>Called on every show, before the window is visible.</summary>
        protected virtual void OnShowing()
        {
        }

        /// <summary>
        /// Binds grid to source with the query made by getQuery. The context is set along with the
        /// query, so that the instant feedback source pages the rows from the data service as the
        /// grid scrolls; the focused row is a proxy whose OriginalRow is the query's element.
        /// </summary>
        protected void FillGrid(GridControl grid, WcfInstantFeedbackDataSource source, Func<DataServiceQuery> getQuery)
        {
            try
            {
                source.DataServiceContext = AgentFIC.GetDataServiceClient();
                source.Query = getQuery();
                grid.ItemsSource = source.Data;
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                GetType().Name,
                MethodBase.GetCurrentMethod().Name,
                ex.Message.ToString());
            }
        }
    }
}
