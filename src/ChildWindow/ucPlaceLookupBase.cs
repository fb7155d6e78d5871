using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Services.Client;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;

namespace FICModule.ChildWindow
{
    /// <summary>
    /// What ucMember and ucRationCard share: a row edited in fields bound to the control (with
    /// change notification), with a place chosen from the district, tehsil and village lookups of
    /// the user's state, whose lists are read from the data service in the background. The
    /// tehsils and villages are those of the row's district and tehsil (RowDistrictId,
    /// RowTehsilId); a list that arrives after the row moved to another one is dropped. Each
    /// control's XAML declares this class as its root.
    /// </summary>
    public class ucPlaceLookupBase : UserControl, INotifyPropertyChanged
    {
        protected MasterWCFagent AgentMaster = new MasterWCFagent();

        private List<edmxDistrict> _lstDistrict;
        private List<edmxTehsil> _lstTehsil;
        private List<edmxVillageTown> _lstVillageTown;

        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        public List<edmxDistrict> lstDistrict
        {
            get { return _lstDistrict; }
            set { _lstDistrict = value; RaisePropertyChanged("lstDistrict"); }
        }

        public List<edmxTehsil> lstTehsil
        {
            get { return _lstTehsil; }
            set { _lstTehsil = value; RaisePropertyChanged("lstTehsil"); }
        }

        public List<edmxVillageTown> lstVillageTown
        {
            get { return _lstVillageTown; }
            set { _lstVillageTown = value; RaisePropertyChanged("lstVillageTown"); }
        }

        /// <summary>The district of the row shown (null while there is no row).</summary>
        protected virtual int? RowDistrictId
        {
            get { return null; }
        }

        /// <summary>The tehsil of the row shown (null while there is no row).</summary>
        protected virtual int? RowTehsilId
        {
            get { return null; }
        }

        /// <summary>False while the place lookups are not shown: their tehsils and villages are then not loaded.</summary>
        protected virtual bool IsPlaceLookupShown
        {
            get { return true; }
        }

        #endregion

        #region Methods

        /// <summary>The districts of the user's state (all districts when the state is not known); touches no control.</summary>
        protected List<edmxDistrict> GetStateDistricts()
        {
            return Execute<edmxDistrict>(SecurityInfoClient.StateId != null
                ? AgentMaster.DSDistrictGetByStateId(SecurityInfoClient.StateId.Value)
                : AgentMaster.DSDistrictGetAll());
        }

        /// <summary>Loads the tehsils and villages of the row's district and tehsil.</summary>
        protected void LoadRowTehsilAndVillageTown()
        {
            LoadTehsil(RowDistrictId);
            LoadVillageTown(RowTehsilId);
        }

        protected void LoadTehsil(int? intDistrictId)
        {
            if (intDistrictId == null || intDistrictId == 0 || !IsPlaceLookupShown)
                return;
            // A list that arrives after the row moved to another district is dropped.
            LoadAsync(() => Execute<edmxTehsil>(AgentMaster.DSTehsilGetByDistrictId(intDistrictId.Value)), list =>
            {
                if (RowDistrictId == intDistrictId && lstTehsil == null)
                    lstTehsil = list;
            });
        }

        protected void LoadVillageTown(int? intTehsilId)
        {
            if (intTehsilId == null || intTehsilId == 0 || !IsPlaceLookupShown)
                return;
            LoadAsync(() => Execute<edmxVillageTown>(AgentMaster.DSVillageTownGetByTehsilId(intTehsilId.Value)), list =>
            {
                if (RowTehsilId == intTehsilId && lstVillageTown == null)
                    lstVillageTown = list;
            });
        }

        /// <summary>Runs load on a worker thread, then assign with its result on the UI thread; an error is shown instead.</summary>
        protected void LoadAsync<T>(Func<T> load, Action<T> assign)
        {
            T result = default(T);
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += delegate { result = load(); };
            worker.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error != null)
                    ShowException(e.Error);
                else
                    assign(result);
            };
            worker.RunWorkerAsync();
        }

        protected static List<T> Execute<T>(DataServiceQuery query)
        {
            return ((IEnumerable)query).Cast<T>().ToList();
        }

        protected void RunOnUI(Action action)
        {
            if (Dispatcher.CheckAccess())
                action();
            else
                Dispatcher.BeginInvoke(action);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void ShowException(Exception ex, [CallerMemberName] string strMethodName = null)
        {
            ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                GetType().Name,
                strMethodName,
                ex.Message.ToString());
        }

        #endregion

        #region Events

        protected void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves to the next field.
            UIElement elem = e.OriginalSource as UIElement;
            if (e.Key == Key.Return && elem != null)
            {
                e.Handled = true;
                elem.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        #endregion
    }
}
