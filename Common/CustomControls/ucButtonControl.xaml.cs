using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;

namespace Common.CustomControls
{
    /// <summary>
    /// The action bar of a screen. Each button runs the hosting view model's command of the same
    /// name (cmdAdd ... cmdClose) from the inherited DataContext. EnableDisableActions sets which
    /// buttons fit the screen's state; a button is enabled only if the user's rights at the current
    /// workflow stage (EnableDisableActionsPageLoad) allow it.
    /// </summary>
    public partial class ucButtonControl : UserControl
    {
        private MasterWCFagent Agent = new MasterWCFagent();
        private string strMode = "pageload";
        private returndbmlUserRightsView _objreturndbmlUserRightsView = new returndbmlUserRightsView { objdbmlUserRightsView = new ObservableCollection<dbmlUserRightsView>() };

        public ucButtonControl()
        {
            InitializeComponent();
            ApplyMode(strMode);
        }

        /// <summary>The signed-in user's rights at the stage last given to EnableDisableActionsPageLoad.</summary>
        public returndbmlUserRightsView objreturndbmlUserRightsView
        {
            get { return _objreturndbmlUserRightsView; }
            private set { _objreturndbmlUserRightsView = value; }
        }

        /// <summary>True when the current state and the rights leave the Edit button enabled.</summary>
        public bool IsBaseEdit { get; private set; }

        /// <summary>Sets the buttons for the screen's state (add, edit, save, Acceptsearch, ...).</summary>
        public void EnableDisableActions(string strAction)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(() => EnableDisableActions(strAction)));
                return;
            }
            strMode = (strAction ?? string.Empty).ToLower();
            ApplyMode(strMode);
        }

        /// <summary>
        /// Like EnableDisableActions, for a passing state: a later EnableDisableActionsPageLoad goes
        /// back to the state last set through EnableDisableActions.
        /// </summary>
        public void EnableDisableActionsTemp(string strAction)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(() => EnableDisableActionsTemp(strAction)));
                return;
            }
            ApplyMode((strAction ?? string.Empty).ToLower());
        }

        /// <summary>Enables the Edit button (if the rights allow it), leaving the others as they are.</summary>
        public void EnableEditbuttonTemp()
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(EnableEditbuttonTemp));
                return;
            }
            btnEdit.IsEnabled = HasRight(CommonHardCodeFunctions.GetEditActivityId());
            IsBaseEdit = btnEdit.IsEnabled;
        }

        /// <summary>
        /// Loads the signed-in user's rights at the workflow stage of the business process, then sets
        /// the buttons of the current state again under those rights.
        /// </summary>
        public void EnableDisableActionsPageLoad(int intBPId, int intWorkFlowId)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(() => EnableDisableActionsPageLoad(intBPId, intWorkFlowId)));
                return;
            }
            returndbmlUserRightsView objRights = null;
            try
            {
                objRights = Agent.UserRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBPId, intWorkFlowId);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
            // Without an answer the user has no rights, so only Search, Cancel and Close stay usable.
            if (objRights == null)
            {
                objRights = new returndbmlUserRightsView();
            }
            if (objRights.objdbmlUserRightsView == null)
            {
                objRights.objdbmlUserRightsView = new ObservableCollection<dbmlUserRightsView>();
            }
            objreturndbmlUserRightsView = objRights;
            ApplyMode(strMode);
        }

        private bool HasRight(int intActivityId)
        {
            return objreturndbmlUserRightsView.objdbmlUserRightsView.Any(item => item != null && item.PropertyId == intActivityId);
        }

        /// <summary>Enables the buttons that fit the state, each only if the rights allow it.</summary>
        private void ApplyMode(string strAction)
        {
            bool add = false, edit = false, delete = false, save = false, accept = false, changeStatus = false, submit = false;
            bool search = true, cancel = false, close = true;

            switch (strAction)
            {
                case "add":
                case "edit":
                    // Entering data: only Save or Cancel it.
                    save = true;
                    cancel = true;
                    search = false;
                    break;
                case "save":
                case "editcancel":
                case "activechangestatus":
                    add = edit = delete = submit = changeStatus = true;
                    break;
                case "accept":
                case "acceptsearch":
                    // Open and with the user: Accept releases it again.
                    add = edit = delete = submit = changeStatus = accept = true;
                    break;
                case "submitsearch":
                    add = edit = submit = changeStatus = true;
                    break;
                case "pendingsearch":
                case "release":
                    // Waiting for a user at its stage: it can be accepted.
                    add = accept = true;
                    break;
                case "holdchangestatus":
                    add = changeStatus = true;
                    break;
                default:
                    // pageload, addcancel, delete, submit, close, Othersearch: no document of the user's.
                    add = true;
                    break;
            }

            int intEdit = CommonHardCodeFunctions.GetEditActivityId();
            int intAdd = CommonHardCodeFunctions.GetAddActivityId();
            btnAdd.IsEnabled = add && HasRight(intAdd);
            btnEdit.IsEnabled = edit && HasRight(intEdit);
            btnDelete.IsEnabled = delete && HasRight(intEdit);
            btnSave.IsEnabled = save && (HasRight(intAdd) || HasRight(intEdit));
            btnAccept.IsEnabled = accept && HasRight(CommonHardCodeFunctions.GetAcceptActivityId());
            btnChangeStatus.IsEnabled = changeStatus && HasRight(CommonHardCodeFunctions.GetChangeStatusActivityId());
            btnSubmit.IsEnabled = submit && HasRight(CommonHardCodeFunctions.GetSubmitActivityId());
            btnSearch.IsEnabled = search;
            btnCancel.IsEnabled = cancel;
            btnClose.IsEnabled = close;
            IsBaseEdit = btnEdit.IsEnabled;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ExecuteCommand(DataContext, Convert.ToString(((Button)sender).Tag));
        }

        /// <summary>
        /// Runs the command property of that name of the view model. It is looked up at the time,
        /// because the view models create their commands only after the view has its DataContext.
        /// </summary>
        internal static void ExecuteCommand(object objViewModel, string strCommandName)
        {
            try
            {
                if (objViewModel == null)
                {
                    return;
                }
                PropertyInfo property = objViewModel.GetType().GetProperties().FirstOrDefault(p => p.Name == strCommandName && p.GetIndexParameters().Length == 0);
                ICommand command = property == null ? null : property.GetValue(objViewModel, null) as ICommand;
                if (command != null && command.CanExecute(null))
                {
                    command.Execute(null);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }
    }
}
