/*
 * Moves family members between a ration card's main member list (objdbmlMainMemberDetail) and its
 * surrender list (objdbmlSurrenderMemberDetail) when the user double-clicks a row in either grid.
 * The rules depend on the surrender type chosen in rowRCHeader.OptionMCId. The two handlers mirror
 * each other. Each one reads the grid's focused member, applies HOF and count checks for the type,
 * gives the member the next serial number, and moves it. In add mode (IsAddHeader) only the
 * in-memory collections change. In edit mode (IsEditSurrenderMember) AgentFIC transfers the record
 * first, and only a status of 1 lets the lists change and the card's serial numbers be redone. Two
 * command properties expose their backing fields.
 */
namespace FICModule.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Input;
    using Common;
    using Common.ServiceAgent.FICWCFAgent;
    using Common.SmartePDSService;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Grid;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Microsoft.Practices.Prism.Regions;

    public partial class PartialSurrenderApplicationViewModel
        : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        /// <summary>
        /// Handles a double-click in the main member grid by moving the grid's focused member into
        /// the surrender list. Each refusal shows a message box and returns before either list
        /// changes. Any exception is caught and reported through ExceptionHandleClass, so nothing
        /// propagates to the caller. When neither IsAddHeader nor IsEditSurrenderMember is set, the
        /// member is copied and nothing else happens.
        /// </summary>
        void oncmdMouseDoubleClickMainMember(MouseButtonEventArgs obj)
        {
            try
            {
                // A null event argument ends the handler silently, without the surrender type
                // prompt.
                if (obj != null)
                {
                    // A surrender type must be chosen first. A null or zero OptionMCId skips all
                    // of the handler's work and shows the "Select Surrender Type." message
                    // instead.
                    if (rowRCHeader?.OptionMCId != null && rowRCHeader.OptionMCId != 0)
                    {
                        var pSrc = obj as MouseButtonEventArgs;
                        // obj is already a MouseButtonEventArgs, so pSrc is obj itself. The
                        // handler goes on only when the event's Source is a DevExpress TableView,
                        // whose focused row supplies the member.
                        var tableView = pSrc.Source as TableView;
                        if ((pSrc != null) && (tableView != null))
                        {
                            // The row handle only confirms that the click landed on a row rather
                            // than on a header or empty space. The member that is moved is the
                            // focused row read below, not the row found under the pointer.
                            var rowHandle = tableView?.GetRowHandleByMouseEventArgs((MouseEventArgs)pSrc);
                            if (rowHandle != GridControl.InvalidRowHandle)
                            {
                                // DevExpress gives group rows and special rows negative handles,
                                // so only a focused data row can pass.
                                if (tableView.FocusedRowHandle >= 0)
                                {
                                    var objMemberDetail = tableView.FocusedRow as dbmlMemberDetailView;

                                    if (objMemberDetail != null)
                                    {
                                        // A null or empty main list ends the handler silently.
                                        // Being non-empty also guarantees that the edit path below
                                        // finds a first member to read the ration card id from.
                                        if (objdbmlMainMemberDetail != null)
                                        {
                                            if (objdbmlMainMemberDetail.Count > 0)
                                            {

                                                // The copy is taken before SrNo and Num are
                                                // overwritten. Each later Remove finds the main-list
                                                // row by this copy's MemberId rather than by
                                                // reference.
                                                dbmlMemberDetailView objMemberDetailTemp = new dbmlMemberDetailView();
                                                GeneralColl<dbmlMemberDetailView>.CopyObject(objMemberDetail, objMemberDetailTemp);
                                                // Add mode only rearranges the two in-memory
                                                // collections. Nothing is sent to AgentFIC, and the
                                                // move is not stamped with location or reference
                                                // data.
                                                if (IsAddHeader)
                                                {
                                                    // Partial surrender with HOF: while the surrender
                                                    // list is empty the checks run against the main
                                                    // list, and once it holds members they run against
                                                    // the surrender list.
                                                    if (rowRCHeader.OptionMCId == CommonHardCodeFunctions.
                                                        GetSurrenderPartialWithHOFTypeId())
                                                    {
                                                        int HOFCount = 0;
                                                        if (
                                                            objdbmlSurrenderMemberDetail != null &&
                                                            objdbmlSurrenderMemberDetail.Count > 0)
                                                        {
                                                            // HOFCount is a flag, not a count: Convert.ToInt32
                                                            // of "any member has the HOF-self relation" gives 1
                                                            // or 0. For example, a list holding two HOF-self
                                                            // members still yields 1.
                                                            HOFCount =
                                                                Convert.ToInt32(objdbmlSurrenderMemberDetail.Where(
                                                                       itm =>
                                                                           itm.RelationHOFMCId == CommonHardCodeFunctions.
                                                                               GetRelationTypeHOFSelfId()
                                                                           ).
                                                                               Count() > 0);

                                                            // With a HOF-self member already in the surrender
                                                            // list, another HOF-self member is refused. Moves
                                                            // through this path therefore leave at most one HOF
                                                            // in the surrender list.
                                                            if (HOFCount == 1 &&
                                                                objMemberDetail.RelationHOFMCId ==
                                                                CommonHardCodeFunctions.GetRelationTypeHOFSelfId())
                                                            {
                                                                commonStatic.MessageBoxInformation(
                                                                    "HOF can not be Transferred!"
                                                                    );
                                                                return;
                                                            }


                                                            // A relation of 0 counts as unset. The first move in
                                                            // this mode clears every remaining main member's
                                                            // relation to 0, so each later move stops here until
                                                            // that member has been given a relation again.
                                                            if (objMemberDetail.RelationHOFMCId == 0)
                                                            {
                                                                commonStatic.
                                                                    MessageBoxInformation(
                                                                        "Please set Relation!");
                                                                return;
                                                            }

                                                            // Serial numbers continue from the largest SrNo in
                                                            // the target list, not from its count. For example,
                                                            // surrender SrNos 1, 2 and 4 give Max 4, so the
                                                            // moved member gets 5. An empty list leaves SrNo at
                                                            // 0, so the first member gets 1.
                                                            int SrNo = 0;
                                                            if (
                                                                objdbmlSurrenderMemberDetail != null &&
                                                                objdbmlSurrenderMemberDetail.Count > 0)
                                                            {
                                                                SrNo =
                                                                    objdbmlSurrenderMemberDetail.Max(
                                                                        srno => Convert.ToInt32(srno.SrNo));
                                                            }

                                                            objMemberDetail.SrNo = SrNo + 1;
                                                            // Num is set to 2 for every member placed in the
                                                            // surrender list and to 1 for every member returned
                                                            // to the main list, in both handlers.
                                                            objMemberDetail.Num = 2;

                                                            // The lookup is by MemberId. If no member matches,
                                                            // FirstOrDefault yields null and Remove takes
                                                            // nothing out, while the Add below still runs.
                                                            objdbmlMainMemberDetail.Remove(
                                                                objdbmlMainMemberDetail.FirstOrDefault(
                                                                    itm =>
                                                                        itm.MemberId ==
                                                                        objMemberDetailTemp.MemberId));

                                                            // The same instance is added to the surrender list,
                                                            // carrying the SrNo and Num just set.
                                                            objdbmlSurrenderMemberDetail.Add(objMemberDetail);
                                                        }
                                                        else
                                                        {

                                                            // The surrender list is still empty here, so the
                                                            // first member moved must be the HOF whenever the
                                                            // main list contains one.
                                                            HOFCount =
                                                                Convert.ToInt32(objdbmlMainMemberDetail.Where(
                                                                       itm =>
                                                                           itm.RelationHOFMCId == CommonHardCodeFunctions.
                                                                               GetRelationTypeHOFSelfId()
                                                                           ).
                                                                               Count() > 0);

                                                            // Example: the main list holds a HOF-self member and
                                                            // two others. Double-clicking one of the others
                                                            // gives HOFCount 1 with a non-HOF relation, so it is
                                                            // refused, while double-clicking the HOF passes.
                                                            // With no HOF-self member in the main list, any
                                                            // member may go first.
                                                            if (HOFCount == 1 &&
                                                                objMemberDetail.RelationHOFMCId !=
                                                                CommonHardCodeFunctions.GetRelationTypeHOFSelfId())
                                                            {
                                                                commonStatic.MessageBoxInformation(
                                                                    "HOF should be Transferred first in Partial Surrender with HOF!"
                                                                    );
                                                                return;
                                                            }

                                                            // In this branch the surrender list is null or
                                                            // empty, so SrNo stays 0 and the first moved member
                                                            // always gets SrNo 1.
                                                            int SrNo = 0;
                                                            if (
                                                                objdbmlSurrenderMemberDetail != null &&
                                                                objdbmlSurrenderMemberDetail.Count > 0)
                                                            {
                                                                SrNo =
                                                                    objdbmlSurrenderMemberDetail.Max(
                                                                        srno => Convert.ToInt32(srno.SrNo));
                                                            }

                                                            objMemberDetail.SrNo = SrNo + 1;
                                                            objMemberDetail.Num = 2;

                                                            objdbmlMainMemberDetail.Remove(
                                                                objdbmlMainMemberDetail.FirstOrDefault(
                                                                    itm =>
                                                                        itm.MemberId ==
                                                                        objMemberDetailTemp.MemberId));

                                                            objdbmlSurrenderMemberDetail.Add(objMemberDetail);
                                                            // After the first move, every remaining main
                                                            // member's relation is cleared to 0. Together with
                                                            // the "Please set Relation!" check above, this
                                                            // blocks their moves until each one has a relation
                                                            // again.
                                                            foreach (var item in objdbmlMainMemberDetail)
                                                            {
                                                                item.RelationHOFMCId = 0;
                                                            }

                                                            // AllowEditing is switched on only here, after the
                                                            // first member has moved in partial surrender with
                                                            // HOF.
                                                            AllowEditing = true;
                                                        }
                                                    }
                                                    else if (rowRCHeader.OptionMCId == CommonHardCodeFunctions.
                                                             GetSurrenderPartialTypeId())
                                                    {
                                                        // Plain partial surrender: HOFCount is taken from
                                                        // the main list, where the focused member still sits
                                                        // before the move.
                                                        int HOFCount = 0;
                                                        HOFCount =
                                                            Convert.ToInt32(objdbmlMainMemberDetail.Where(
                                                                   itm =>
                                                                       itm.RelationHOFMCId ==
                                                                       CommonHardCodeFunctions.
                                                                           GetRelationTypeHOFSelfId()
                                                                           ).
                                                                           Count() > 0);

                                                        // When the focused member is in the main list and is
                                                        // HOF self, HOFCount is 1 here, so that member is
                                                        // always refused. Other members move with no
                                                        // relation check and no ordering rule.
                                                        if (HOFCount == 1 &&
                                                            objMemberDetail.RelationHOFMCId ==
                                                            CommonHardCodeFunctions.GetRelationTypeHOFSelfId())
                                                        {
                                                            commonStatic.MessageBoxInformation(
                                                                "HOF can not be Transferred in Partial Surrender!"
                                                                );
                                                            return;
                                                        }

                                                        int SrNo = 0;
                                                        if (
                                                            objdbmlSurrenderMemberDetail != null &&
                                                            objdbmlSurrenderMemberDetail.Count > 0)
                                                        {
                                                            SrNo =
                                                                objdbmlSurrenderMemberDetail.Max(
                                                                    srno => Convert.ToInt32(srno.SrNo));
                                                        }

                                                        objMemberDetail.SrNo = SrNo + 1;
                                                        objMemberDetail.Num = 2;

                                                        objdbmlMainMemberDetail.Remove(
                                                            objdbmlMainMemberDetail.FirstOrDefault(
                                                                itm => itm.MemberId == objMemberDetailTemp.MemberId));

                                                        objdbmlSurrenderMemberDetail.Add(objMemberDetail);
                                                    }
                                                    else
                                                    {
                                                        // Complete surrender: members move with no HOF or
                                                        // relation checks. Any other OptionMCId value does
                                                        // nothing in add mode.
                                                        if (rowRCHeader.
                                                                OptionMCId ==
                                                            CommonHardCodeFunctions.
                                                                GetSurrenderCompleteTypeId())
                                                        {
                                                            int SrNo = 0;
                                                            if (
                                                                objdbmlSurrenderMemberDetail != null &&
                                                                objdbmlSurrenderMemberDetail.Count > 0)
                                                            {
                                                                SrNo =
                                                                    objdbmlSurrenderMemberDetail.Max(
                                                                        srno => Convert.ToInt32(srno.SrNo));
                                                            }

                                                            objMemberDetail.SrNo = SrNo + 1;
                                                            objMemberDetail.Num = 2;


                                                            objdbmlMainMemberDetail.
                                                                Remove(
                                                                    objdbmlMainMemberDetail.
                                                                        FirstOrDefault(
                                                                            itm =>
                                                                                itm.MemberId ==
                                                                                objMemberDetailTemp.MemberId));

                                                            objdbmlSurrenderMemberDetail.Add(objMemberDetail);
                                                        }
                                                    }
                                                }
                                                else if (IsEditSurrenderMember)
                                                {
                                                    // Edit mode persists the move through AgentFIC
                                                    // before touching either list. The lists change only
                                                    // if the service answers with StatusId 1.
                                                    returndbmlMemberDetail objreturndbmlMemberDetail =
                                                        new returndbmlMemberDetail();

                                                    int HOFCount = 0;
                                                    // In edit mode both partial types use the same rule,
                                                    // checked against the main list: a HOF-self member
                                                    // cannot be moved. The add-mode relation check and
                                                    // the HOF-first ordering do not apply here.
                                                    if (rowRCHeader.OptionMCId == CommonHardCodeFunctions.
                                                        GetSurrenderPartialWithHOFTypeId())
                                                    {
                                                        HOFCount =
                                                            Convert.ToInt32(objdbmlMainMemberDetail.Where(
                                                                   itm =>
                                                                       itm.RelationHOFMCId ==
                                                                       CommonHardCodeFunctions.
                                                                           GetRelationTypeHOFSelfId()
                                                                           ).
                                                                           Count() > 0);

                                                        if (HOFCount == 1 &&
                                                            objMemberDetail.RelationHOFMCId ==
                                                            CommonHardCodeFunctions.GetRelationTypeHOFSelfId())
                                                        {
                                                            commonStatic.MessageBoxInformation(
                                                                "HOF can not be Transferred!"
                                                                );
                                                            return;
                                                        }
                                                    }

                                                    if (rowRCHeader.OptionMCId == CommonHardCodeFunctions.
                                                        GetSurrenderPartialTypeId())
                                                    {
                                                        HOFCount =
                                                            Convert.ToInt32(objdbmlMainMemberDetail.Where(
                                                                   itm =>
                                                                       itm.RelationHOFMCId ==
                                                                       CommonHardCodeFunctions.
                                                                           GetRelationTypeHOFSelfId()
                                                                           ).
                                                                           Count() > 0);

                                                        if (HOFCount == 1 &&
                                                            objMemberDetail.RelationHOFMCId ==
                                                            CommonHardCodeFunctions.GetRelationTypeHOFSelfId())
                                                        {
                                                            commonStatic.MessageBoxInformation(
                                                                "HOF can not be Transferred in Partial Surrender!"
                                                                );
                                                            return;
                                                        }
                                                    }

                                                    if (rowRCHeader.OptionMCId == CommonHardCodeFunctions.
                                                        GetSurrenderCompleteTypeId())
                                                    {
                                                        // This check runs before the member is removed from
                                                        // the card's list. For a complete surrender it
                                                        // refuses a move only when that list is null or
                                                        // empty.
                                                        if (objdbmlMainMemberDetail == null ||
                                                            objdbmlMainMemberDetail.Count == 0)
                                                        {
                                                            commonStatic.MessageBoxInformation(
                                                                "All Member should be Transferred in Complete Surrender!"
                                                                );
                                                            return;
                                                        }
                                                    }

                                                    // Same numbering as add mode: the largest SrNo in
                                                    // the surrender list plus one, or 1 when that list
                                                    // is null or empty.
                                                    int SrNo = 0;
                                                    if (
                                                        objdbmlSurrenderMemberDetail != null &&
                                                        objdbmlSurrenderMemberDetail.Count > 0)
                                                    {
                                                        SrNo =
                                                            objdbmlSurrenderMemberDetail.Max(
                                                                srno => Convert.ToInt32(srno.SrNo));
                                                    }

                                                    objMemberDetail.SrNo = SrNo + 1;
                                                    objMemberDetail.Num = 2;

                                                    // Before sending, the member is stamped with the
                                                    // card's district, tehsil and village/town from
                                                    // rowRCHeader. It also gets AckNo as RefAckId and,
                                                    // as a string, as SurrenderRefNo, with AppDate as
                                                    // SurrenderDate. The surrender-grid handler clears
                                                    // these same fields to null when a member goes back.
                                                    objMemberDetail.DistrictId = rowRCHeader.DistrictId;
                                                    objMemberDetail.District = rowRCHeader.District;
                                                    objMemberDetail.TehsilId = rowRCHeader.TehsilId;
                                                    objMemberDetail.Tehsil = rowRCHeader.Tehsil;
                                                    objMemberDetail.VillageTownId = rowRCHeader.VillageTownId;
                                                    objMemberDetail.VillageTown = rowRCHeader.VillageTown;
                                                    objMemberDetail.RefAckId = AckNo;
                                                    objMemberDetail.SurrenderRefNo = Convert.ToString(AckNo);
                                                    objMemberDetail.SurrenderDate = AppDate;
                                                    // The service returns a status together with a list
                                                    // of member views for the transferred record.
                                                    objreturndbmlMemberDetail =
                                                        AgentFIC.MemberDetailToTransferMemberDetail(
                                                            objMemberDetail);
                                                    // StatusId 1 is the only outcome that changes the
                                                    // lists. A null result or any other status leaves
                                                    // both lists as they were, with no message shown.
                                                    if (objreturndbmlMemberDetail != null &&
                                                        objreturndbmlMemberDetail.objdbmlStatus.StatusId == 1)
                                                    {
                                                        // The card id is read from the main list before the
                                                        // removal below. Removing the last remaining member
                                                        // would otherwise leave FirstOrDefault with nothing
                                                        // to return. The checks at the top guarantee the
                                                        // list is non-empty at this point.
                                                        int intRationCardId =
                                                            objdbmlMainMemberDetail.FirstOrDefault().RationCardId;

                                                        objdbmlMainMemberDetail.Remove(
                                                            objdbmlMainMemberDetail.FirstOrDefault(
                                                                itm =>
                                                                    itm.MemberId ==
                                                                    objMemberDetailTemp.MemberId));

                                                        // The temporary collection and the new view object
                                                        // are replaced straight away by the service's
                                                        // result.
                                                        var objdbmlMemberDetailViewLst = new
                                                            ObservableCollection<dbmlMemberDetailView>();

                                                        objdbmlMemberDetailViewLst =
                                                            objreturndbmlMemberDetail.objdbmlMemberDetailView;

                                                        var objNew = new dbmlMemberDetailView();
                                                        objNew = objdbmlMemberDetailViewLst.FirstOrDefault();

                                                        // The row added to the surrender list is the first
                                                        // view the service returned, not the local instance,
                                                        // so the grid shows the record as the service sent
                                                        // it back.
                                                        objdbmlSurrenderMemberDetail.Add(objNew);

                                                        // After the move, AgentFIC redoes serial numbers for
                                                        // the card's members by ration card id. The result
                                                        // is not read, and the SrNo values already in the
                                                        // local lists are not refreshed from it.
                                                        var res =
                                                            AgentFIC.UpdateMemberSrNoByRationCardId(
                                                                intRationCardId);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached only when no surrender type has been chosen (OptionMCId null or
                        // zero).
                        commonStatic.MessageBoxInformation("Select Surrender Type.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports the assembly name, this class, this method and the exception message.
                // Any list changes made before the exception stay in place.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name,
                                                               MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// The command for double-clicks on the surrender grid. Its setter is private, so only this
        /// class can assign it.
        /// </summary>
        public ICommand cmdMouseDoubleClickSurrenderMember
        {
            get { return _cmdMouseDoubleClickSurrenderMember; }

            private set { _cmdMouseDoubleClickSurrenderMember = value; }

        }

        /// <summary>
        /// Handles a double-click in the surrender grid by moving the focused member back into the
        /// main list. The guards, messages and error handling follow the same pattern as the
        /// main-grid handler, with the source and target lists swapped.
        /// </summary>
        void oncmdMouseDoubleClickSurrenderMember(MouseButtonEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    if (rowRCHeader?.OptionMCId != null && rowRCHeader.OptionMCId != 0)
                    {
                        var pSrc = obj as MouseButtonEventArgs;
                        var tableView = pSrc.Source as TableView;
                        if ((pSrc != null) && (tableView != null))
                        {
                            var rowHandle = tableView?.GetRowHandleByMouseEventArgs((MouseEventArgs)pSrc);
                            if (rowHandle != GridControl.InvalidRowHandle)
                            {
                                if (tableView.FocusedRowHandle >= 0)
                                {
                                    var objMemberDetail = tableView.FocusedRow as dbmlMemberDetailView;
                                    if (objMemberDetail != null)
                                    {
                                        // A null or empty surrender list ends the handler
                                        // silently. Being non-empty also guarantees that the edit
                                        // path finds a first member to read the ration card id
                                        // from.
                                        if (objdbmlSurrenderMemberDetail != null)
                                        {
                                            if (objdbmlSurrenderMemberDetail.Count > 0)
                                            {

                                                // The copy keeps the MemberId used to find and
                                                // remove the surrender-list row after SrNo and Num
                                                // are changed.
                                                dbmlMemberDetailView objMemberDetailTemp = new dbmlMemberDetailView();
                                                GeneralColl<dbmlMemberDetailView>.CopyObject(objMemberDetail,
                                                                                             objMemberDetailTemp);

                                                // Partial surrender with HOF: when the surrender
                                                // list holds a HOF-self member, HOFCount is 1 and a
                                                // HOF-self focused member cannot be returned. This
                                                // applies in both add and edit mode.
                                                int HOFCount = 0;
                                                if (rowRCHeader.OptionMCId ==
                                                    CommonHardCodeFunctions.GetSurrenderPartialWithHOFTypeId())
                                                {
                                                    if (
                                                        objdbmlSurrenderMemberDetail != null &&
                                                        objdbmlSurrenderMemberDetail.Count > 0)
                                                    {
                                                        HOFCount =
                                                            Convert.ToInt32(objdbmlSurrenderMemberDetail.Where(
                                                                itm =>
                                                                    itm.RelationHOFMCId ==
                                                                    CommonHardCodeFunctions.GetRelationTypeHOFSelfId()
                                                                      ).
                                                                     Count() > 0);

                                                        if (HOFCount == 1 &&
                                                            objMemberDetail.RelationHOFMCId ==
                                                            CommonHardCodeFunctions.GetRelationTypeHOFSelfId())
                                                        {
                                                            commonStatic.MessageBoxInformation(
                                                                "HOF can not be Transferred!"
                                                                );
                                                            return;
                                                        }
                                                    }
                                                }


                                                // Partial surrender in edit mode cannot empty the
                                                // surrender list. With exactly one member there,
                                                // Count is 1 and the move is refused, while with two
                                                // members one may return. Add mode has no such
                                                // limit.
                                                if (rowRCHeader.OptionMCId ==
                                                    CommonHardCodeFunctions.GetSurrenderPartialTypeId())
                                                {
                                                    if (!IsAddHeader)
                                                    {
                                                        if (objdbmlSurrenderMemberDetail != null &&
                                                            objdbmlSurrenderMemberDetail.Count == 1)
                                                        {
                                                            commonStatic.MessageBoxInformation(
                                                                "Member can not be Transferred in Partial Surrender!"
                                                                );
                                                            return;
                                                        }
                                                    }
                                                }

                                                // Complete surrender in edit mode returns a member
                                                // only while the main list still holds at least one
                                                // member. A null or empty main list gives a refusal.
                                                if (rowRCHeader.OptionMCId ==
                                                    CommonHardCodeFunctions.GetSurrenderCompleteTypeId())
                                                {
                                                    if (!IsAddHeader)
                                                    {
                                                        if (objdbmlMainMemberDetail == null ||
                                                            objdbmlMainMemberDetail.Count == 0)
                                                        {
                                                            commonStatic.MessageBoxInformation(
                                                                "Member can not be Transferred in Complete Surrender!"
                                                                );
                                                            return;
                                                        }
                                                    }
                                                }

                                                // Add mode only rearranges the collections. Here the
                                                // serial number continues from the main list, the
                                                // target of the move.
                                                if (IsAddHeader)
                                                {
                                                    int SrNo = 0;
                                                    if (objdbmlMainMemberDetail != null &&
                                                        objdbmlMainMemberDetail.Count > 0)
                                                    {
                                                        // For example, main-list SrNos 1 and 3 give Max 3,
                                                        // so the returned member gets 4. An empty main list
                                                        // gives it 1.
                                                        SrNo = objdbmlMainMemberDetail.Max(
                                                            srno => Convert.ToInt32(srno.SrNo));
                                                    }

                                                    objMemberDetail.SrNo = SrNo + 1;
                                                    objMemberDetail.Num = 1;

                                                    objdbmlSurrenderMemberDetail.Remove(
                                                        objdbmlSurrenderMemberDetail.FirstOrDefault(
                                                            itm => itm.MemberId == objMemberDetailTemp.MemberId));
                                                    objdbmlMainMemberDetail.Add(objMemberDetail);
                                                }
                                                else if (IsEditSurrenderMember)
                                                {
                                                    // Edit mode persists the return through AgentFIC and
                                                    // changes the lists only on StatusId 1.
                                                    returndbmlMemberDetail objreturndbmlMemberDetail =
                                                        new returndbmlMemberDetail();

                                                    int SrNo = 0;
                                                    if (
                                                        objdbmlSurrenderMemberDetail != null &&
                                                        objdbmlSurrenderMemberDetail.Count > 0)
                                                    {
                                                        // Unlike add mode, this path takes the next number
                                                        // from the surrender list, which is the source of
                                                        // the move, not the main list.
                                                        SrNo =
                                                            objdbmlSurrenderMemberDetail.Max(
                                                                srno => Convert.ToInt32(srno.SrNo));
                                                    }

                                                    objMemberDetail.SrNo = SrNo + 1;
                                                    objMemberDetail.Num = 1;

                                                    // Clears the location, reference and date fields
                                                    // that the main-grid handler stamps when a member is
                                                    // sent to surrender.
                                                    objMemberDetail.DistrictId = null;
                                                    objMemberDetail.District = null;
                                                    objMemberDetail.TehsilId = null;
                                                    objMemberDetail.Tehsil = null;
                                                    objMemberDetail.VillageTownId = null;
                                                    objMemberDetail.VillageTown = null;
                                                    objMemberDetail.RefAckId = null;
                                                    objMemberDetail.SurrenderRefNo = null;
                                                    objMemberDetail.SurrenderDate = null;
                                                    objreturndbmlMemberDetail =
                                                        AgentFIC.TransferMemberDetailToMemberDetail(objMemberDetail);
                                                    // A null result or any status other than 1 leaves
                                                    // both lists unchanged, with no message shown.
                                                    if (objreturndbmlMemberDetail != null &&
                                                        objreturndbmlMemberDetail.objdbmlStatus.StatusId == 1)
                                                    {
                                                        // The card id is read before the removal below,
                                                        // which would empty the list when the last surrender
                                                        // member is returned.
                                                        int intRationCardId =
                                                            objdbmlSurrenderMemberDetail.FirstOrDefault().
                                                                RationCardId;

                                                        objdbmlSurrenderMemberDetail.Remove(
                                                            objdbmlSurrenderMemberDetail.FirstOrDefault(
                                                                itm =>
                                                                    itm.MemberId ==
                                                                    objMemberDetailTemp.MemberId));

                                                        var objdbmlMemberDetailViewLst = new
                                                            ObservableCollection<dbmlMemberDetailView>();

                                                        objdbmlMemberDetailViewLst =
                                                            objreturndbmlMemberDetail.objdbmlMemberDetailView;

                                                        var objNew = new dbmlMemberDetailView();
                                                        // The first view the service returned is added to
                                                        // the main list, not the local instance.
                                                        objNew = objdbmlMemberDetailViewLst.FirstOrDefault();

                                                        objdbmlMainMemberDetail.Add(objNew);

                                                        // The card's serial numbers are redone on the
                                                        // service side after the move. The result is not
                                                        // read, and the local SrNo values are not refreshed.
                                                        var res =
                                                            AgentFIC.UpdateMemberSrNoByRationCardId(
                                                                intRationCardId);
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached only when OptionMCId is null or zero.
                        commonStatic.MessageBoxInformation("Select Surrender Type.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports the assembly name, this class, this method and the exception message.
                // Any list changes made before the exception stay in place.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name,
                                                               MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }



        /// <summary>
        /// Exposes the backing field as the command for tab selection changes in the tab control.
        /// Its setter is private, so only this class assigns it.
        /// </summary>
        public RelayCommand<TabControlSelectionChangedEventArgs> cmdRCTabItemChanged
        {
            get { return _cmdRCTabItemChanged; }

            private set { _cmdRCTabItemChanged = value; }

        }
    }
}
