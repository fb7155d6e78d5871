using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Common;
using Common.CustomControls;
using Common.ServiceAgent.FICWCFAgent;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;
using DevExpress.Xpf.Editors;

namespace FICModule.ChildWindow
{
    /// <summary>
    /// The members tab: the card's members (objdbmlMemberDetail) in a grid, an editor for one
    /// member (rowMemberDetail, a copy of the focused member or a new one) and the member's photo.
    /// Members of a card loaded with MemberDetailGetByRationCardId are saved through the service
    /// as they are saved in the editor; otherwise they stay in the list for the screen to send.
    /// The surrender place's lookups, the background loading and the change notification are in
    /// ucPlaceLookupBase.
    /// </summary>
    public partial class ucMember : ucPlaceLookupBase
    {
        private FICWCFagent AgentFIC = new FICWCFagent();

        private ObservableCollection<dbmlMemberDetailView> _objdbmlMemberDetail;
        private dbmlMemberDetailView _rowMemberDetail = new dbmlMemberDetailView();
        private dbmlMemberDetailView _rowMemberDetailView;
        private dbmlMemberDetailView _objFocusedMemberDetail;
        private ObservableCollection<dbmlMemberDetailView> _AllMember;
        private ObservableCollection<dbmlBPAddTypePropertyLinkView> _objdbmlBPAddTypePropertyLinkView;
        private List<edmxMastersCollection> _lstRelation;
        private bool _EnabledMemberHOFControl = true;
        private bool _IsEnabledEdit;
        private bool _IsEnabledHOF = true;
        private bool _IsEnabledSurrenderPanel = true;
        private Visibility _IsVisibleMemberTypePanel = Visibility.Collapsed;
        private Visibility _IsVisibleSurrenderPanel = Visibility.Collapsed;
        private Visibility _IsVisibleAndmanCtrl = Visibility.Collapsed;
        private Visibility _IsVisibleOutSideAndmanCtrl = Visibility.Collapsed;

        // The list member that the editor holds a copy of; null for a new member.
        private dbmlMemberDetailView objEditedMember;
        // The saved card whose members are shown (0: the members are not saved by this control).
        private int intRationCardId;
        // True while a row is being put in the editor (its values are not the user's choices).
        private bool blnIsShowingRow;

        public bool blnIsSearchedMember { get; set; }
        public int intBusinessProcessId { get; set; }
        public int intPersistId { get; set; }

        public ucMember()
        {
            InitializeComponent();
            objdbmlMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
            rowMemberDetailView = _rowMemberDetail;
            LayoutRoot.DataContext = this;
        }

        #region Properties

        public ObservableCollection<dbmlMemberDetailView> objdbmlMemberDetail
        {
            get { return _objdbmlMemberDetail; }
            set
            {
                if (_objdbmlMemberDetail != null)
                    _objdbmlMemberDetail.CollectionChanged -= objdbmlMemberDetail_CollectionChanged;
                _objdbmlMemberDetail = value;
                if (_objdbmlMemberDetail != null)
                    _objdbmlMemberDetail.CollectionChanged += objdbmlMemberDetail_CollectionChanged;
                intRationCardId = 0;
                RaisePropertyChanged("objdbmlMemberDetail");
                RaisePropertyChanged("strHOFMobileNo");
            }
        }

        /// <summary>The member in the editor. Raises PropertyChanged even for the same row.</summary>
        public dbmlMemberDetailView rowMemberDetail
        {
            get { return _rowMemberDetail; }
            set
            {
                _rowMemberDetail = value;
                objEditedMember = null;
                ShowRow();
            }
        }

        /// <summary>The row the editor's fields are bound to: rowMemberDetail, once it is shown.</summary>
        public dbmlMemberDetailView rowMemberDetailView
        {
            get { return _rowMemberDetailView; }
            private set { _rowMemberDetailView = value; RaisePropertyChanged("rowMemberDetailView"); }
        }

        /// <summary>The member focused in the grid; the editor gets a copy of it and the photo shows it.</summary>
        public dbmlMemberDetailView objFocusedMemberDetail
        {
            get { return _objFocusedMemberDetail; }
            set
            {
                _objFocusedMemberDetail = value;
                RaisePropertyChanged("objFocusedMemberDetail");
                if (value != null)
                {
                    dbmlMemberDetailView row = new dbmlMemberDetailView();
                    GeneralColl<dbmlMemberDetailView>.CopyObject(value, row);
                    _rowMemberDetail = row;
                    objEditedMember = value;
                    ShowRow();
                    RunOnUI(() => ShowMemberPhoto(value));
                }
            }
        }

        /// <summary>The members of both cards of a split (the main card's first).</summary>
        public ObservableCollection<dbmlMemberDetailView> AllMember
        {
            get { return _AllMember; }
            set { _AllMember = value; RaisePropertyChanged("AllMember"); }
        }

        public ucMemberPhoto objucMemberPhoto
        {
            get { return ctlMemberPhoto; }
        }

        /// <summary>The head of family's mobile number, or null.</summary>
        public string strHOFMobileNo
        {
            get
            {
                dbmlMemberDetailView objHOF = objdbmlMemberDetail == null ? null
                    : objdbmlMemberDetail.FirstOrDefault(r => r.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId());
                return objHOF == null || objHOF.MobileNo == null ? null : objHOF.MobileNo.Trim();
            }
        }

        /// <summary>The head of family's details can be edited (with IsEnabledEdit).</summary>
        public bool EnabledMemberHOFControl
        {
            get { return _EnabledMemberHOFControl; }
            set { _EnabledMemberHOFControl = value; RaisePropertyChanged("EnabledMemberHOFControl"); RaisePropertyChanged("IsEnabledMemberEditor"); }
        }

        /// <summary>Members can be added and edited, and the member's photo changed.</summary>
        public bool IsEnabledEdit
        {
            get { return _IsEnabledEdit; }
            set
            {
                _IsEnabledEdit = value;
                RunOnUI(() => objucMemberPhoto.IsEditMember = value);
                RaisePropertyChanged("IsEnabledEdit");
                RaisePropertyChanged("IsEnabledMemberEditor");
            }
        }

        /// <summary>The relation with the head of family can be chosen (and so the head of family).</summary>
        public bool IsEnabledHOF
        {
            get { return _IsEnabledHOF; }
            set { _IsEnabledHOF = value; RaisePropertyChanged("IsEnabledHOF"); }
        }

        public bool IsEnabledSurrenderPanel
        {
            get { return _IsEnabledSurrenderPanel; }
            set { _IsEnabledSurrenderPanel = value; RaisePropertyChanged("IsEnabledSurrenderPanel"); }
        }

        public bool IsEnabledMemberEditor
        {
            get
            {
                return _IsEnabledEdit && (_EnabledMemberHOFControl || _rowMemberDetail == null
                    || _rowMemberDetail.RelationHOFMCId != CommonHardCodeFunctions.GetRelationTypeHOFSelfId());
            }
        }

        public Visibility IsVisibleMemberTypePanel
        {
            get { return _IsVisibleMemberTypePanel; }
            set { _IsVisibleMemberTypePanel = value; RaisePropertyChanged("IsVisibleMemberTypePanel"); }
        }

        public Visibility IsVisibleSurrenderPanel
        {
            get { return _IsVisibleSurrenderPanel; }
            set { _IsVisibleSurrenderPanel = value; RaisePropertyChanged("IsVisibleSurrenderPanel"); }
        }

        /// <summary>The surrender place is chosen from the state's districts, tehsils and villages.</summary>
        public Visibility IsVisibleAndmanCtrl
        {
            get { return _IsVisibleAndmanCtrl; }
            set { _IsVisibleAndmanCtrl = value; RaisePropertyChanged("IsVisibleAndmanCtrl"); }
        }

        /// <summary>The surrender place (outside the state) is typed.</summary>
        public Visibility IsVisibleOutSideAndmanCtrl
        {
            get { return _IsVisibleOutSideAndmanCtrl; }
            set { _IsVisibleOutSideAndmanCtrl = value; RaisePropertyChanged("IsVisibleOutSideAndmanCtrl"); }
        }

        public ObservableCollection<dbmlBPAddTypePropertyLinkView> objdbmlBPAddTypePropertyLinkView
        {
            get { return _objdbmlBPAddTypePropertyLinkView; }
            set { _objdbmlBPAddTypePropertyLinkView = value; RaisePropertyChanged("objdbmlBPAddTypePropertyLinkView"); }
        }

        public List<edmxMastersCollection> lstRelation
        {
            get { return _lstRelation; }
            set { _lstRelation = value; RaisePropertyChanged("lstRelation"); }
        }

        protected override int? RowDistrictId
        {
            get { return _rowMemberDetail == null ? null : _rowMemberDetail.DistrictId; }
        }

        protected override int? RowTehsilId
        {
            get { return _rowMemberDetail == null ? null : _rowMemberDetail.TehsilId; }
        }

        /// <summary>The surrender place's tehsils and villages are loaded only while its lookups are shown.</summary>
        protected override bool IsPlaceLookupShown
        {
            get { return IsVisibleAndmanCtrl == Visibility.Visible; }
        }

        #endregion

        #region Methods

        /// <summary>Loads the lookups: the relations and the districts of the state.</summary>
        public void LoadData()
        {
            // The lookup lists are loaded once: a new list under a shown id would clear the id.
            if (lstRelation != null)
                return;
            List<edmxMastersCollection> lstRelationTemp = null;
            List<edmxDistrict> lstDistrictTemp = null;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += delegate
            {
                lstRelationTemp = Execute<edmxMastersCollection>(AgentMaster.DSMasterCollectionGetByBusinessProcessId(CommonHardCodeFunctions.GetRelationTypeId()));
                lstDistrictTemp = GetStateDistricts();
            };
            worker.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error != null)
                {
                    ShowException(e.Error);
                    return;
                }
                lstRelation = lstRelationTemp;
                lstDistrict = lstDistrictTemp;
            };
            worker.RunWorkerAsync();
        }

        /// <summary>Loads the member types (add types) of the business process.</summary>
        public void BPAddTypePropertyLinkViewGetByBPId(int intBPId)
        {
            LoadAsync(() => AgentMaster.BPAddTypePropertyLinkViewGetByBPId(intBPId), objreturn =>
            {
                if (objreturn != null && objreturn.objdbmlStatus != null && objreturn.objdbmlStatus.StatusId == 1)
                {
                    // Loaded once per business process: a new list under a shown id would clear the id.
                    if (objdbmlBPAddTypePropertyLinkView == null || objdbmlBPAddTypePropertyLinkView.FirstOrDefault() == null
                        || objdbmlBPAddTypePropertyLinkView.First().BPId != intBPId)
                        objdbmlBPAddTypePropertyLinkView = objreturn.objdbmlBPAddTypePropertyLinkView;
                }
                else if (objreturn != null && objreturn.objdbmlStatus != null)
                    commonStatic.MessageBoxError(objreturn.objdbmlStatus.Status);
            });
        }

        /// <summary>
        /// Shows the members of a saved card, after the caller has returned as the other loads do;
        /// members saved in the editor then go to the service.
        /// </summary>
        public void MemberDetailGetByRationCardId(int intRationCardId)
        {
            LoadAsync(() => AgentFIC.MemberDetailGetByRationCardId(intRationCardId), objreturn =>
            {
                if (ShowMembers(objreturn))
                    this.intRationCardId = intRationCardId;
            });
        }

        /// <summary>Shows the members transferred out of a (surrendered) card, for the new card.</summary>
        public void TransferMemberDetailGetByRationCardId(int intRationCardId)
        {
            try
            {
                ShowMembers(AgentFIC.TransferMemberDetailGetByRationCardId(intRationCardId));
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>The members of a card (the main card of a split); touches no control, so it may run on a worker thread.</summary>
        public ObservableCollection<dbmlMemberDetailView> FillMainMemberGrid(int intRationCardId)
        {
            returndbmlMemberDetail objreturn = AgentFIC.MemberDetailGetByRationCardId(intRationCardId);
            return IsSuccess(objreturn) ? GetMembers(objreturn) : new ObservableCollection<dbmlMemberDetailView>();
        }

        /// <summary>At least one member, exactly one head of family, and every member named; shows a message for the first failure.</summary>
        public bool CheckSubmitValidation()
        {
            string strMessage = null;
            int intHOFId = CommonHardCodeFunctions.GetRelationTypeHOFSelfId();
            if (objdbmlMemberDetail == null || objdbmlMemberDetail.Count == 0)
                strMessage = "Member -> Add at least one Member";
            else if (objdbmlMemberDetail.Count(r => r.RelationHOFMCId == intHOFId) == 0)
                strMessage = "Member -> Head of Family (Self) Required";
            else if (objdbmlMemberDetail.Count(r => r.RelationHOFMCId == intHOFId) > 1)
                strMessage = "Member -> Only one Head of Family (Self) allowed";
            else if (objdbmlMemberDetail.Any(r => string.IsNullOrWhiteSpace(r.NameEnglish) || string.IsNullOrWhiteSpace(r.NameHindi)))
                strMessage = "Member -> Name and Name Hindi Required for every Member";

            if (strMessage != null)
            {
                commonStatic.MessageBoxInformation(strMessage);
                return false;
            }
            return true;
        }

        /// <summary>The member in the editor (when one is entered) has its required fields; shows a message for the first missing one.</summary>
        public bool CheckValidateMember()
        {
            dbmlMemberDetailView row = rowMemberDetail;
            if (IsBlank(row))
                return true;

            string strMessage = null;
            int intHOFId = CommonHardCodeFunctions.GetRelationTypeHOFSelfId();
            if (string.IsNullOrWhiteSpace(row.NameEnglish))
                strMessage = "Member -> Name Required";
            else if (string.IsNullOrWhiteSpace(row.NameHindi))
                strMessage = "Member -> Name Hindi Required";
            else if (row.RelationHOFMCId == 0)
                strMessage = "Member -> Select Relation with HOF";
            else if (row.Age <= 0)
                strMessage = "Member -> Age Required";
            else if (row.RelationHOFMCId == intHOFId && row.Age < CommonHardCodeFunctions.GetHOFAge())
                strMessage = "Member -> Age of HOF Should Not be Less Than " + CommonHardCodeFunctions.GetHOFAge();
            else if (row.RelationHOFMCId == intHOFId && objdbmlMemberDetail != null
                     && objdbmlMemberDetail.Any(r => r != objEditedMember && r.RelationHOFMCId == intHOFId))
                strMessage = "Member -> Head of Family (Self) already exists";

            if (strMessage != null)
            {
                commonStatic.MessageBoxInformation(strMessage);
                return false;
            }
            return true;
        }

        public void ClearMemberPhoto()
        {
            objucMemberPhoto.intUniqueMemberId = 0;
            objucMemberPhoto.objdbmlPhoto = null;
        }

        /// <summary>Puts the cursor in the member's name, or in the grid when members cannot be edited.</summary>
        public void Focused()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                if (txtNameEnglish.IsEnabled && txtNameEnglish.IsVisible)
                    txtNameEnglish.Focus();
                else
                    grdMember.Focus();
            }));
        }

        private bool ShowMembers(returndbmlMemberDetail objreturn)
        {
            if (!IsSuccess(objreturn))
            {
                if (objreturn != null && objreturn.objdbmlStatus != null)
                    commonStatic.MessageBoxError(objreturn.objdbmlStatus.Status);
                return false;
            }
            objdbmlMemberDetail = GetMembers(objreturn);
            FocusMember(objdbmlMemberDetail.FirstOrDefault(r => r.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId())
                        ?? objdbmlMemberDetail.FirstOrDefault());
            return true;
        }

        private void FocusMember(dbmlMemberDetailView row)
        {
            if (row != null)
            {
                objFocusedMemberDetail = row;
            }
            else
            {
                objFocusedMemberDetail = null;
                rowMemberDetail = new dbmlMemberDetailView();
                ClearMemberPhoto();
            }
        }

        private void ShowMemberPhoto(dbmlMemberDetailView row)
        {
            if (row != null && row.UniqueMemberId != null && row.UniqueMemberId > 0)
                objucMemberPhoto.LoadData(row.UniqueMemberId.Value);
            else
                ClearMemberPhoto();
        }

        // The fields are unbound and the tehsil and village lists emptied before the row is
        // shown, so lists of another district cannot clear the row's ids.
        private void ShowRow()
        {
            RunOnUI(() =>
            {
                blnIsShowingRow = true;
                rowMemberDetailView = null;
                lstTehsil = null;
                lstVillageTown = null;
                rowMemberDetailView = _rowMemberDetail;
                blnIsShowingRow = false;
                RaisePropertyChanged("rowMemberDetail");
                RaisePropertyChanged("IsEnabledMemberEditor");
                LoadRowTehsilAndVillageTown();
            });
        }

        private static bool IsSuccess(returndbmlMemberDetail objreturn)
        {
            return objreturn != null && objreturn.objdbmlStatus != null && objreturn.objdbmlStatus.StatusId == 1;
        }

        private static ObservableCollection<dbmlMemberDetailView> GetMembers(returndbmlMemberDetail objreturn)
        {
            return objreturn.objdbmlMemberDetail ?? objreturn.objdbmlMemberDetailView ?? new ObservableCollection<dbmlMemberDetailView>();
        }

        private static bool IsBlank(dbmlMemberDetailView row)
        {
            return row == null || (string.IsNullOrWhiteSpace(row.NameEnglish) && string.IsNullOrWhiteSpace(row.NameHindi)
                                   && row.Age == 0 && row.RelationHOFMCId == 0);
        }

        #endregion

        #region Events

        private void objdbmlMemberDetail_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged("strHOFMobileNo");
        }

        private void btnNewMember_Click(object sender, RoutedEventArgs e)
        {
            rowMemberDetail = new dbmlMemberDetailView();
            ClearMemberPhoto();
            Focused();
        }

        /// <summary>
        /// Adds the member in the editor to the list, or copies the editor's changes to the focused
        /// member. For a card loaded with MemberDetailGetByRationCardId the member is first saved
        /// through the service.
        /// </summary>
        private void btnSaveMember_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                dbmlMemberDetailView row = rowMemberDetail;
                if (IsBlank(row))
                {
                    commonStatic.MessageBoxInformation("Member -> Enter the Member's Details");
                    return;
                }
                if (!CheckValidateMember())
                    return;

                edmxMastersCollection objRelation = lstRelation == null ? null : lstRelation.FirstOrDefault(r => r.MastersCollectionId == row.RelationHOFMCId);
                if (objRelation != null)
                    row.ZZRelation = objRelation.Name;
                row.UpdateId = SecurityInfoClient.UserId;
                row.UpdateDate = DateTime.Now;
                if (objEditedMember == null)
                {
                    row.MemberDetailId = 0;
                    row.RationCardId = intRationCardId;
                    row.SrNo = objdbmlMemberDetail.Count + 1;
                    row.CreateId = SecurityInfoClient.UserId;
                    row.CreateDate = DateTime.Now;
                }

                if (intRationCardId > 0)
                {
                    returndbmlMemberDetail objreturn = objEditedMember == null ? AgentFIC.MemberDetailInsert(row) : AgentFIC.MemberDetailEdit(row);
                    if (!IsSuccess(objreturn))
                    {
                        commonStatic.MessageBoxError(objreturn != null && objreturn.objdbmlStatus != null ? objreturn.objdbmlStatus.Status : "Member not saved.");
                        return;
                    }
                    // The saved row carries the ids the service gave it.
                    dbmlMemberDetailView objSaved = GetMembers(objreturn).FirstOrDefault();
                    if (objSaved != null)
                        GeneralColl<dbmlMemberDetailView>.CopyObject(objSaved, row);
                }

                if (objEditedMember == null)
                    objdbmlMemberDetail.Add(row);
                else
                    GeneralColl<dbmlMemberDetailView>.CopyObject(row, objEditedMember);
                RaisePropertyChanged("strHOFMobileNo");
                objFocusedMemberDetail = objEditedMember ?? row;
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>Removes the focused member from the list; only a member not yet saved can be removed.</summary>
        private void btnRemoveMember_Click(object sender, RoutedEventArgs e)
        {
            dbmlMemberDetailView row = objFocusedMemberDetail;
            if (row == null || !objdbmlMemberDetail.Contains(row))
                return;
            if (row.MemberDetailId != 0)
            {
                commonStatic.MessageBoxInformation("Member -> A saved Member can not be removed here.");
                return;
            }
            if (commonStatic.MessageBoxConfirmation("Do You Want to Remove the Member?") != MessageBoxResult.Yes)
                return;
            objdbmlMemberDetail.Remove(row);
            int intSrNo = 1;
            foreach (dbmlMemberDetailView item in objdbmlMemberDetail)
                item.SrNo = intSrNo++;
            FocusMember(objdbmlMemberDetail.FirstOrDefault());
        }

        private void lkpRelation_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (blnIsShowingRow || !lkpRelation.IsKeyboardFocusWithin || rowMemberDetail == null || lstRelation == null)
                return;
            edmxMastersCollection objRelation = lstRelation.FirstOrDefault(r => r.MastersCollectionId == rowMemberDetail.RelationHOFMCId);
            rowMemberDetail.ZZRelation = objRelation == null ? null : objRelation.Name;
        }

        // The surrender place's lookups change the dependent fields only when the user picks a
        // value (the lookup has the focus), not when a member is shown.
        private void lkpDistrict_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (blnIsShowingRow || !lkpDistrict.IsKeyboardFocusWithin || rowMemberDetail == null)
                return;
            edmxDistrict objDistrict = lstDistrict == null ? null : lstDistrict.FirstOrDefault(r => r.DistrictId == rowMemberDetail.DistrictId);
            rowMemberDetail.District = objDistrict == null ? null : objDistrict.DistrictEnglish;
            rowMemberDetail.TehsilId = null;
            rowMemberDetail.Tehsil = null;
            rowMemberDetail.VillageTownId = null;
            rowMemberDetail.VillageTown = null;
            lstTehsil = null;
            lstVillageTown = null;
            LoadTehsil(rowMemberDetail.DistrictId);
        }

        private void lkpTehsil_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (blnIsShowingRow || !lkpTehsil.IsKeyboardFocusWithin || rowMemberDetail == null)
                return;
            edmxTehsil objTehsil = lstTehsil == null ? null : lstTehsil.FirstOrDefault(r => r.TehsilId == rowMemberDetail.TehsilId);
            rowMemberDetail.Tehsil = objTehsil == null ? null : objTehsil.Tehsil;
            rowMemberDetail.VillageTownId = null;
            rowMemberDetail.VillageTown = null;
            lstVillageTown = null;
            LoadVillageTown(rowMemberDetail.TehsilId);
        }

        private void lkpVillageTown_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (blnIsShowingRow || !lkpVillageTown.IsKeyboardFocusWithin || rowMemberDetail == null)
                return;
            edmxVillageTown objVillageTown = lstVillageTown == null ? null : lstVillageTown.FirstOrDefault(r => r.VillageTownId == rowMemberDetail.VillageTownId);
            rowMemberDetail.VillageTown = objVillageTown == null ? null : objVillageTown.VillageTown;
        }

        #endregion
    }
}
