#region NameSpaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Common;
using Common.SmartePDSService;
using GalaSoft.MvvmLight.Command;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Regions;
using Loding;
#endregion

namespace FICModule.ViewModels
{
    #region Split FIC Application View Model
    /// <summary>
    /// Class - Split FIC Application View Model 
    /// </summary>
    public partial class SplitFICApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Methods

        private void RationCardGetbySmartCardNo(string strSmartCardNo)
        {

            // The result holders are created before the worker starts. The completed handler,
            // which runs on the UI thread, reads whatever DoWork left in them. If a call throws,
            // the error is passed on and shown there instead.
            returndbmlStatus objreturndbmlStatusTemp = new returndbmlStatus();
            returndbmlRationCard objreturndbmlRationCard1Temp = new returndbmlRationCard();
            // The screen is cleared before loading, so old members do not stay visible while the
            // lookup runs.
            ClearAll();
            isBusy = true;
            BackgroundWorker objRationCardGetbySmartCardNoWorker = new BackgroundWorker();
            objRationCardGetbySmartCardNoWorker.DoWork += delegate(object o, DoWorkEventArgs ea)
            {
                try
                {
                    objreturndbmlStatusTemp = AgentFIC.ActiveFICGetBySmartCardNo(strSmartCardNo);
                    // The active card check must pass before the card and its component are
                    // fetched. On any other status, only the server message is shown.
                    if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 1)
                    {

                        objreturndbmlRationCard1Temp = AgentFIC.RationCardGetBySmartCardNoWeb(strSmartCardNo);
                        objreturndbmlRationCardComponent = AgentFIC.RationCardComponentGetBySmartCardNo(strSmartCardNo);
                    }
                    else
                    {
                        commonStatic.MessageBoxInformation(objreturndbmlStatusTemp.objdbmlStatus.Status);
                    }
                }
                catch
                {
                    throw;
                }

            };
            objRationCardGetbySmartCardNoWorker.RunWorkerCompleted += delegate(object o, RunWorkerCompletedEventArgs ea)
            {

                isBusy = false;
                if (ea.Error != null)
                {
                    ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ea.Error.Message.ToString());
                    return;
                }
                if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 1)
                {
                    // Component members, when present, overwrite the members from the active card
                    // check, so the component list is the one displayed.
                    objdbmlCard1MemberDetail = objreturndbmlStatusTemp.objdbmlMemberDetail;
                }
                if (objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlStatus.StatusId == 1)
                {
                    objdbmlCard1MemberDetail = objreturndbmlRationCardComponent.objdbmlMemberDetailView;

                }
                // The card header and the component must both have loaded with status 1 before the
                // card becomes the current card.
                if (objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlStatus.StatusId == 1 && objreturndbmlRationCard1Temp != null && objreturndbmlRationCard1Temp.objdbmlStatus.StatusId == 1)
                {
                    objreturndbmlRationCard = objreturndbmlRationCard1Temp;
                    if (objreturndbmlRationCard.objdbmlWorkFlowActivityView != null && objreturndbmlRationCard.objdbmlWorkFlowActivityView.Count > 0)
                    {
                        // Element rights are looked up for the workflow of the first workflow
                        // activity only.
                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, objreturndbmlRationCard.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }


                        if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                        {
                            // ClearAll runs again here because the first call happened before the
                            // data arrived.
                            ClearAll();
                            // The required lookup data is loaded only once per view model, on the
                            // first successful load.
                            if (IsLoadPreData)
                            {
                                LoadPreRequiredData();
                                IsLoadPreData = false;
                            }
                            IsAddHeader = false;
                            IsEditHeader = false;
                            if (objreturndbmlRationCard.objdbmlRationCard != null)
                            {
                               
                                if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                                {
                                    if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                                    {
                                        // The component is set before SetSearchRationCard closes
                                        // the search panel, so the panel closes onto a populated
                                        // card. Both happen only when element rights loaded with
                                        // status 1.
                                        SetRationCardComponent();
                                        SetSearchRationCard();
                                    }
                                    else
                                    {
                                        commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status);
                                    }
                                }
                            }
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlRationCard.objdbmlStatus.Status);
                        }
                    }
               }

            };
            objRationCardGetbySmartCardNoWorker.RunWorkerAsync();

        }

        /// <summary>
        /// This follows the same steps as the smart card lookup, but by ration card id.
        /// </summary>
        private void RationCardGetbyRCId(int intRCId)
        {


            returndbmlStatus objreturndbmlStatusTemp = new returndbmlStatus();
            returndbmlRationCard objreturndbmlRationCard1Temp = new returndbmlRationCard();
            ClearAll();
            isBusy = true;
            BackgroundWorker objRationCardGetbySmartCardNoWorker = new BackgroundWorker();
            objRationCardGetbySmartCardNoWorker.DoWork += delegate(object o, DoWorkEventArgs ea)
            {
                try
                {
                    objreturndbmlStatusTemp = AgentFIC.ActiveFICGetByRCId(intRCId);
                    if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 1)
                    {

                        objreturndbmlRationCard1Temp = AgentFIC.RationCardGetBySmartCardNoWeb(intRCId);
                        objreturndbmlRationCardComponent = AgentFIC.RationCardComponentGetBySmartCardNo(intRCId);
                    }
                    else
                    {
                        commonStatic.MessageBoxInformation(objreturndbmlStatusTemp.objdbmlStatus.Status);
                    }
                }
                catch
                {

                }

            };
            objRationCardGetbySmartCardNoWorker.RunWorkerCompleted += delegate(object o, RunWorkerCompletedEventArgs ea)
            {

                isBusy = false;
                if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 1)
                {
                    objdbmlCard1MemberDetail = objreturndbmlStatusTemp.objdbmlMemberDetail;
                }
                if (objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlStatus.StatusId == 1)
                {
                    objdbmlCard1MemberDetail = objreturndbmlRationCardComponent.objdbmlMemberDetailView;

                }
                if (objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlStatus.StatusId == 1 && objreturndbmlRationCard1Temp != null && objreturndbmlRationCard1Temp.objdbmlStatus.StatusId == 1)
                {
                    objreturndbmlRationCard = objreturndbmlRationCard1Temp;
                    if (objreturndbmlRationCard.objdbmlWorkFlowActivityView != null && objreturndbmlRationCard.objdbmlWorkFlowActivityView.Count > 0)
                    {
                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, objreturndbmlRationCard.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }

                        if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                        {
                            ClearAll();
                            if (IsLoadPreData)
                            {
                                LoadPreRequiredData();
                                IsLoadPreData = false;
                            }
                            IsAddHeader = false;
                            IsEditHeader = false;
                            if (objreturndbmlRationCard.objdbmlRationCard != null)
                            {

                                if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                                {
                                    if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                                    {
                                        SetRationCardComponent();
                                        SetSearchRationCard();
                                    }
                                    else
                                    {
                                        commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status);
                                    }
                                }
                            }
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlRationCard.objdbmlStatus.Status);
                        }
                    }
                }

            };
            objRationCardGetbySmartCardNoWorker.RunWorkerAsync();

        }

        /// <summary>
        /// The acknowledgement number comes from navigation. The component of card 1 is read from
        /// Set2RCId of the first header. Card 2's header and members are read from Set3RCId. A
        /// header without these ids fails on .Value, and the completed handler shows the exception.
        /// </summary>
        private void RationCardGetbyAcknowledgementNo()
        {
            isBusy = false;
            returndbmlRCHeader objreturndbmlRCHeaderTemp = new returndbmlRCHeader();
            returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = new returndbmlBPWFElementLinkView();
            returndbmlRationCard objreturndbmlRationCard2Temp = new returndbmlRationCard();
            returndbmlMemberDetail objreturndbmlMemberDetailCard2 = new returndbmlMemberDetail();
            BackgroundWorker objRationCardGetbyAcknowledgementNoWorker = new BackgroundWorker();
            objRationCardGetbyAcknowledgementNoWorker.DoWork += delegate(object o, DoWorkEventArgs ea)
            {
                try
                {
                    objreturndbmlRCHeaderTemp = AgentFIC.RCHeaderGetByAcknowledgementNo(intNavAckNo);
                    if (objreturndbmlRCHeaderTemp != null && objreturndbmlRCHeaderTemp.objdbmlStatus.StatusId == 1)
                    {
                        if (objreturndbmlRCHeaderTemp.objdbmlRCHeader != null)
                        {
                            objreturndbmlRationCardComponent = AgentFIC.RationCardComponentGetByRationCardId(objreturndbmlRCHeaderTemp.objdbmlRCHeader.FirstOrDefault().Set2RCId.Value);
                            objreturndbmlRationCard2Temp = AgentFIC.RationCardGetByRationCardId(objreturndbmlRCHeaderTemp.objdbmlRCHeader.FirstOrDefault().Set3RCId.Value);
                            objreturndbmlMemberDetailCard2 = AgentFIC.MemberDetailGetByRationCardId(objreturndbmlRCHeaderTemp.objdbmlRCHeader.FirstOrDefault().Set3RCId.Value);
                        }
                    }
                }
                catch
                {
                    throw;
                }

            };
            objRationCardGetbyAcknowledgementNoWorker.RunWorkerCompleted += delegate(object o, RunWorkerCompletedEventArgs ea)
            {

                isBusy = false;
                if (ea.Error != null)
                {
                    ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ea.Error.Message.ToString());
                    return;
                }
                // The members of card 1 and card 2 are filled independently, so one list can
                // appear even when the other failed to load.
                if (objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlStatus.StatusId == 1)
                {
                    objdbmlCard1MemberDetail = objreturndbmlRationCardComponent.objdbmlMemberDetailView;

                }
                if (objreturndbmlMemberDetailCard2 != null && objreturndbmlMemberDetailCard2.objdbmlStatus.StatusId == 1)
                {
                    objdbmlCard2MemberDetail = objreturndbmlMemberDetailCard2.objdbmlMemberDetailView;

                }

                // The current card becomes the new card loaded from Set3RCId, and its workflow
                // decides the element rights.
                if (objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlStatus.StatusId == 1 && objreturndbmlRationCard2Temp != null && objreturndbmlRationCard2Temp.objdbmlStatus.StatusId == 1)
                {
                    objreturndbmlRationCard = objreturndbmlRationCard2Temp;
                    if (objreturndbmlRationCard.objdbmlWorkFlowActivityView != null && objreturndbmlRationCard.objdbmlWorkFlowActivityView.Count > 0)
                    {
                        objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, objreturndbmlRationCard.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;

                        }
                        if (objreturndbmlRCHeaderTemp != null && objreturndbmlRCHeaderTemp.objdbmlStatus.StatusId == 1)
                        {
                            ClearAll();
                            if (IsLoadPreData)
                            {
                                LoadPreRequiredData();
                                IsLoadPreData = false;
                            }
                            IsAddHeader = false;
                            IsEditHeader = false;
                            if (objreturndbmlRCHeaderTemp.objdbmlRCHeader != null)
                            {
                                if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                                {
                                    if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                                    {
                                        SetRationCardComponent();
                                        SetSearchRationCard();
                                    }
                                    else
                                    {
                                        commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status);
                                    }

                                }
                            }
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlRCHeaderTemp.objdbmlStatus.Status);
                        }
                        // The acknowledgement number is cleared after a load, so a later call to
                        // SearchNavToLoad does not load the same card again.
                        intNavAckNo = 0;
                    }
                }

            };
            objRationCardGetbyAcknowledgementNoWorker.RunWorkerAsync();
        }

#if SPLIT_MEMBER_LISTBOXES // never defined: this code works on list boxes and offices that exist nowhere in the product (see README)
        /// <summary>
        /// Wires the move handlers of both member list boxes. Each handler saves the moved member
        /// through MemberDetailEdit on a background worker, and moves the entry between the two
        /// collections only after the server answers. Status 1 and status 5 both count as a
        /// successful save; any other status leaves both lists unchanged and shows the server
        /// message.
        /// </summary>
        private void Treatment1To2MemberDetails()
        {

            if (lstMemberNames1 != null && lstMemberNames1.FirstOrDefault() != null && objProposedOffice != null)
            {
                {
                    lstMemberNames1.FirstOrDefault().MoveListBoxItemFromOldToNew += delegate(object ot, BasicEventArgs bft)
                    {


                        if (bft.BasicEventArgsItem != null)
                        {
                            dbmlMemberDetailView objdbmlMemberDetailViewTemp = bft.BasicEventArgsItem as dbmlMemberDetailView;
                            dbmlMemberDetailView objMemberDetailTemp = objdbmlCard1MemberDetail.FirstOrDefault(itm => itm.MemberDetailId == objdbmlMemberDetailViewTemp.MemberDetailId);
                            objMemberDetailTemp.CategoryCode = objProposedOffice.CategoryCode;
                            objMemberDetailTemp.FPSIdNo = objProposedOffice.FPSIdNo;
                            returndbmlMemberDetail objreturndbmlMemberDetailTemp = new returndbmlMemberDetail();
                            BackgroundWorker objMemberDetailEditWorker = new BackgroundWorker();
                            objMemberDetailEditWorker.DoWork += delegate(object o, DoWorkEventArgs ea)
                            {
                                try
                                {
                                    objreturndbmlMemberDetailTemp = AgentFIC.MemberDetailEdit(objMemberDetailTemp);
                                }
                                catch
                                {
                                }
                            };
                            objMemberDetailEditWorker.RunWorkerCompleted += delegate(object o, RunWorkerCompletedEventArgs ea)
                            {
                                // Removal matches on MemberDetailId alone. The added object is the
                                // instance looked up before the save, not the returned one, so
                                // server-side changes in the response do not reach the list.
                                if (objreturndbmlMemberDetailTemp != null && (objreturndbmlMemberDetailTemp.objdbmlStatus.StatusId == 1 || objreturndbmlMemberDetailTemp.objdbmlStatus.StatusId == 5))
                                {
                                    objdbmlCard1MemberDetail.Remove(objdbmlCard1MemberDetail.FirstOrDefault(itm => itm.MemberDetailId == objdbmlMemberDetailViewTemp.MemberDetailId));
                                    objdbmlCard2MemberDetail.Add(objMemberDetailTemp);
                                    // Both lists are renumbered after every move, so serial
                                    // numbers stay consecutive on each card.
                                    // ReSerializeMembersSrNo returns the collection that is
                                    // assigned back, and the card 2 list box is then refreshed
                                    // from it.
                                    objdbmlCard1MemberDetail = objUtility.ReSerializeMembersSrNo(objdbmlCard1MemberDetail);
                                    objdbmlCard2MemberDetail = objUtility.ReSerializeMembersSrNo(objdbmlCard2MemberDetail);
                                }

                                isBusy = false;
                                if (objreturndbmlMemberDetailTemp != null && (objreturndbmlMemberDetailTemp.objdbmlStatus.StatusId == 1 || objreturndbmlMemberDetailTemp.objdbmlStatus.StatusId == 5))
                                {
                                    // The card 2 user control holds its own collection, so it is
                                    // refilled by copying rather than by sharing the reference.
                                    GeneralColl<dbmlMemberDetailView>.CopyCollection(objdbmlCard2MemberDetail, objucMember2.objdbmlMemberDetail);
                                }
                                else
                                {
                                    commonStatic.MessageBoxInformation(objreturndbmlMemberDetailTemp.objdbmlStatus.Status);
                                }
                            };

                            // isBusy is set before RunWorkerAsync, and only the completed handler
                            // clears it, so the busy state covers the whole save.
                            isBusy = true;
                            objMemberDetailEditWorker.RunWorkerAsync();
                        }

                    };

                }
            }
            if (lstMemberNames2 != null && lstMemberNames2.FirstOrDefault() != null && objProposedOffice != null)
            {
                {
                    lstMemberNames2.FirstOrDefault().MoveListBoxItemFromNewToOld += delegate(object ot, BasicEventArgs bft)
                    {
                        if (bft.BasicEventArgsItem != null)
                        {
                            dbmlMemberDetailView objdbmlMemberDetailViewTemp = bft.BasicEventArgsItem as dbmlMemberDetailView;
                            // A member moved back to the old card takes the current office's
                            // category and FPS number, mirroring the old-to-new branch, which
                            // stamps the proposed office's values.
                            dbmlMemberDetailView objMemberDetailTemp = objdbmlCard2MemberDetail.FirstOrDefault(itm => itm.MemberDetailId == objdbmlMemberDetailViewTemp.MemberDetailId && itm.UniqueMemberId == objdbmlMemberDetailViewTemp.UniqueMemberId);
                            objMemberDetailTemp.CategoryCode = objCurrentOffice.CategoryCode;
                            objMemberDetailTemp.FPSIdNo = objCurrentOffice.FPSIdNo;
                            // UserId must contain at least one underscore, and the part after the
                            // first underscore must parse as an integer. Otherwise the index or
                            // Convert.ToInt32 throws here on the UI thread, outside the worker's
                            // try block. For example "abc_42" sets OfficeId to 42.
                            var mId = objCurrentOffice.UserId.Split('_');
                            objMemberDetailTemp.OfficeId = Convert.ToInt32(mId[1]);
                            returndbmlMemberDetail objreturndbmlMemberDetailTemp = new returndbmlMemberDetail();
                            BackgroundWorker objMemberDetailEditWorker = new BackgroundWorker();
                            objMemberDetailEditWorker.DoWork += delegate(object o, DoWorkEventArgs ea)
                            {
                                try
                                {
                                    objreturndbmlMemberDetailTemp = AgentFIC.MemberDetailEdit(objMemberDetailTemp);
                                }
                                catch
                                {
                                }
                            };
                            objMemberDetailEditWorker.RunWorkerCompleted += delegate(object o, RunWorkerCompletedEventArgs ea)
                            {
                                if (objreturndbmlMemberDetailTemp != null && (objreturndbmlMemberDetailTemp.objdbmlStatus.StatusId == 1 || objreturndbmlMemberDetailTemp.objdbmlStatus.StatusId == 5))
                                {
                                    objdbmlCard2MemberDetail.Remove(objdbmlCard2MemberDetail.FirstOrDefault(itm => itm.MemberDetailId == objdbmlMemberDetailViewTemp.MemberDetailId));
                                    objdbmlCard1MemberDetail.Add(objMemberDetailTemp);
                                    // Status 5 has the server renumber both cards; the local lists
                                    // are renumbered only for a card whose server call returned
                                    // status 1. FirstOrDefault().RationCardId needs both lists to
                                    // be non-empty at this point. Card 1 has just gained a member,
                                    // but card 2 may have just lost its last one.
                                    if (objreturndbmlMemberDetailTemp.objdbmlStatus.StatusId == 5)
                                    {
                                        returndbmlStatus objreturndbmlStatusCard1 = AgentFIC.UpdateMemberSrNoByRationCardId(objdbmlCard1MemberDetail.FirstOrDefault().RationCardId);
                                        returndbmlStatus objreturndbmlStatusCard2 = objdbmlCard2MemberDetail.FirstOrDefault() != null ? AgentFIC.UpdateMemberSrNoByRationCardId(objdbmlCard2MemberDetail.FirstOrDefault().RationCardId) : null;
                                        if (objreturndbmlStatusCard1 != null && objreturndbmlStatusCard1.objdbmlStatus.StatusId == 1)
                                        {
                                            objdbmlCard1MemberDetail = objUtility.ReSerializeMembersSrNo(objdbmlCard1MemberDetail);

                                        }
                                        if (objreturndbmlStatusCard2 != null && objreturndbmlStatusCard2.objdbmlStatus.StatusId == 1)
                                        {
                                            objdbmlCard2MemberDetail = objUtility.ReSerializeMembersSrNo(objdbmlCard2MemberDetail);

                                        }
                                    }
                                    else
                                    {
                                        objdbmlCard2MemberDetail = objUtility.ReSerializeMembersSrNo(objdbmlCard2MemberDetail);
                                        returndbmlStatus objreturndbmlStatusCard2 = AgentFIC.UpdateMemberSrNoByRationCardId(objdbmlCard1MemberDetail.FirstOrDefault().RationCardId);


                                        if (objreturndbmlStatusCard2 != null && objreturndbmlStatusCard2.objdbmlStatus.StatusId == 1)
                                        {
                                            objdbmlCard1MemberDetail = objUtility.ReSerializeMembersSrNo(objdbmlCard1MemberDetail);

                                        }
                                    }
                                }
                                isBusy = false;
                                if (objreturndbmlMemberDetailTemp != null && (objreturndbmlMemberDetailTemp.objdbmlStatus.StatusId == 1 || objreturndbmlMemberDetailTemp.objdbmlStatus.StatusId == 5))
                                {
                                    GeneralColl<dbmlMemberDetailView>.CopyCollection(objdbmlCard2MemberDetail, objucMember2.objdbmlMemberDetail);
                                }
                                else
                                {
                                    commonStatic.MessageBoxInformation(objreturndbmlMemberDetailTemp.objdbmlStatus.Status);
                                }
                            };

                            isBusy = true;
                            objMemberDetailEditWorker.RunWorkerAsync();
                        }

                    };
                }
            }


        }

        /// <summary>
        /// This stops the search timer, shows the card details title and plays the panel slide
        /// animation before hiding the search box.
        /// </summary>
        private void SetSearchRationCard()
        {
            el_name1SearchStopWatch.Stop();
            WindowLabel = objReslocal.FICNoWithDetails;
            FluidMoveBehaviorFromTo = "-500,0,0,0,0.35";
            el_name1Search = false;
        }
#endif

        /// <summary>
        /// The card loads by acknowledgement number only when navigation supplied one.
        /// </summary>
        private void SearchNavToLoad()
        {

            if (intNavAckNo != null)
            {
                RationCardGetbyAcknowledgementNo();
            }
        }

        #endregion Methods
    }
    #endregion Split FIC Application View Model
}
