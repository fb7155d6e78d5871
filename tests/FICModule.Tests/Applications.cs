using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Services.Client;
using System.Linq;
using Common;
using Common.ServiceAgent.CommonWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using Xunit;

namespace FICModule.Tests
{
    /// <summary>Requests built the way the screens build them, and reading a data-service query.</summary>
    internal static class Applications
    {
        /// <summary>The split and partial-surrender processes (CommonHardCodeFunctions has no getter for them).</summary>
        public const int SplitBPId = 16;
        public const int PartialSurrenderBPId = 17;

        /// <summary>A new application: its card row (linked to an existing card, or new) and its header.</summary>
        public static returndbmlRationCard New(int intBPId, string strApplicantName, int intLinkId = 0)
        {
            return new returndbmlRationCard
            {
                objdbmlRationCardSelfView = new ObservableCollection<dbmlRationCardSelfView>
                {
                    new dbmlRationCardSelfView
                    {
                        BPId = intBPId, SetRCId = 1, LinkId = intLinkId, ApplicantName = strApplicantName, SurrenderFrom = "New",
                        StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus(), OfficeId = 1, CreateId = 1, CreateDate = DateTime.Now
                    }
                },
                objdbmlRCHeader = new ObservableCollection<dbmlRCHeader>
                {
                    new dbmlRCHeader { BPId = intBPId, OfficeId = 1, DistrictId = 1, CreateId = 1, CreateDate = DateTime.Now, UpdateId = 1, UpdateDate = DateTime.Now }
                }
            };
        }

        /// <summary>
        /// A split as SplitFICApplicationViewModel.oncmdSave sends it in add mode: the header naming
        /// the card split (SetValueRCHeader); a copy of that card (-1, SetRCId 2) and the new card
        /// (-2, SetRCId 3, SetValueRationCard) headed by the member moved to it; the card's present
        /// address copied for -1 and the new card's for -2; the members left as new rows of -1 and
        /// the member moved on -2.
        /// </summary>
        public static returndbmlRationCard Split(returndbmlRationCard source, dbmlMemberDetailView moved)
        {
            dbmlRationCardSelfView card = source.objdbmlRationCardSelfView.Single();
            dbmlRationCardSelfView card1 = new dbmlRationCardSelfView();
            GeneralColl<dbmlRationCardSelfView>.CopyObject(card, card1);
            card1.RationCardId = -1;
            card1.SetRCId = 2;
            card1.BPId = SplitBPId;
            card1.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
            card1.LinkId = card.RationCardId;
            card1.SurrenderFrom = "Update";
            returndbmlRationCard request = New(SplitBPId, moved.NameEnglish, card.RationCardId);
            dbmlRationCardSelfView card2 = request.objdbmlRationCardSelfView[0];
            card2.RationCardId = -2;
            card2.SetRCId = 3;
            card2.CategoryMCId = card.CategoryMCId;
            request.objdbmlRationCardSelfView.Insert(0, card1);
            request.objdbmlRCHeader[0].Set1RCId = card.RationCardId;

            dbmlAddress address1 = new dbmlAddress();
            GeneralColl<dbmlAddress>.CopyObject(source.objdbmlAddress.Single(a => a.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()), address1);
            address1.DocId = -1;
            address1.AddressId = 0;
            request.objdbmlAddress = new ObservableCollection<dbmlAddress>
            {
                address1,
                new dbmlAddress { DocId = -2, BPId = SplitBPId, AddressTypePropId = CommonHardCodeFunctions.GetPresentAddressTypeId(), HouseNo = "8", DistrictId = 1 }
            };
            request.objdbmlMemberDetailView = new ObservableCollection<dbmlMemberDetailView>(source.objdbmlMemberDetailView.Where(m => m != moved));
            foreach (dbmlMemberDetailView member in request.objdbmlMemberDetailView)
            {
                member.RationCardId = -1;
                member.MemberDetailId = 0;
            }
            moved.RationCardId = -2;
            moved.SrNo = 1;
            moved.RelationHOFMCId = CommonHardCodeFunctions.GetRelationTypeHOFSelfId();
            request.objdbmlMemberDetailView.Add(moved);
            return request;
        }

        /// <summary>
        /// An edit as the view models' oncmdSave sends it in edit mode: the header they hold, the
        /// card shown, and its current activities, the first made a new edit activity of the user.
        /// </summary>
        public static returndbmlRationCard Edit(ObservableCollection<dbmlRCHeader> header, returndbmlRationCard shown)
        {
            dbmlWorkFlowActivityView edit = shown.objdbmlWorkFlowActivityView.First();
            edit.WorkFlowActivityId = 0;
            edit.AuditId = 0;
            edit.OfficeId = 1;
            edit.ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
            edit.Active = true;
            edit.UserId = 1;
            return new returndbmlRationCard { objdbmlRCHeader = header, objdbmlRationCardSelfView = shown.objdbmlRationCardSelfView, objdbmlWorkFlowActivityView = shown.objdbmlWorkFlowActivityView };
        }

        public static ObservableCollection<dbmlWorkFlowActivityView> Activities(params dbmlWorkFlowActivityView[] activities)
        {
            return new ObservableCollection<dbmlWorkFlowActivityView>(activities);
        }

        /// <summary>
        /// The submit row that every view model's oncmdSubmitDoc builds from the current activity:
        /// inactive when a pending row follows it, else the single row that stays active.
        /// </summary>
        public static dbmlWorkFlowActivityView Submit(dbmlWorkFlowActivityView current, int? intActionId, bool blnActive)
        {
            dbmlWorkFlowActivityView row = NewRow(current);
            row.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
            row.StatusPropertyId = intActionId.Value;
            row.Active = blnActive;
            row.UserId = 1;
            return row;
        }

        /// <summary>The hand-over: the submit row closed towards the stage, and a pending row there for nobody yet.</summary>
        public static ObservableCollection<dbmlWorkFlowActivityView> HandOver(dbmlWorkFlowActivityView current, int? intActionId, int intWorkFlowId)
        {
            dbmlWorkFlowActivityView submit = Submit(current, intActionId, false);
            submit.StatusWorkflowId = intWorkFlowId;
            dbmlWorkFlowActivityView pending = NewRow(current);
            pending.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
            pending.WorkFlowId = intWorkFlowId;
            pending.StatusWorkflowId = intWorkFlowId;
            pending.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
            pending.Active = true;
            pending.PriorUserId = 1;
            pending.UserId = 0;
            return Activities(submit, pending);
        }

        /// <summary>The row that queues the submitted card into another process (create batch 277, card update 410).</summary>
        public static dbmlWorkFlowActivityView Queue(dbmlWorkFlowActivityView submit, int intBPId, int intWorkFlowId)
        {
            return new dbmlWorkFlowActivityView
            {
                WorkFlowId = intWorkFlowId, BPId = intBPId, OfficeId = 1, ActivityPropId = CommonHardCodeFunctions.GetAddActivityId(),
                StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus(), Active = true, DocumentNo = submit.DocumentNo, DocId = submit.DocId, UserId = submit.PriorUserId.Value
            };
        }

        /// <summary>
        /// The document walked to its card-instruction stage and approved there as oncmdSubmitDoc
        /// does: the approving row with the row that queues the card into the create batch (277)
        /// or the card update (410). Returns the approved activity.
        /// </summary>
        public static dbmlWorkFlowActivityView Approve(int intBPId, dbmlWorkFlowActivityView current, int intQueueBPId, int intQueueWorkFlowId)
        {
            current = Walk(Stages(intBPId), current, w => w.PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId());
            dbmlWorkFlowActivityView approve = Submit(current, CommonHardCodeFunctions.GetApproveStatus(), true);
            return Send(Activities(approve, Queue(approve, intQueueBPId, intQueueWorkFlowId)));
        }

        /// <summary>oncmdAccept: the pending activity taken by the user, sent alone to WorkFlowActivityEdit.</summary>
        public static dbmlWorkFlowActivityView Accept(dbmlWorkFlowActivityView current)
        {
            dbmlWorkFlowActivityView row = new dbmlWorkFlowActivityView();
            GeneralColl<dbmlWorkFlowActivityView>.CopyObject(current, row);
            row.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
            row.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
            row.UserId = 1;
            return row;
        }

        private static dbmlWorkFlowActivityView NewRow(dbmlWorkFlowActivityView current)
        {
            dbmlWorkFlowActivityView row = new dbmlWorkFlowActivityView();
            GeneralColl<dbmlWorkFlowActivityView>.CopyObject(current, row);
            row.WorkFlowActivityId = 0;
            row.AuditId = 0;
            row.OfficeId = 1;
            return row;
        }

        public static ObservableCollection<dbmlWorkFlow> Stages(int intBPId)
        {
            returndbmlWorkFlow workflow = null;
            new MasterWCFagent().WorkFlowGetByBPId(intBPId, (s, e) => workflow = e.Result);
            return workflow.objdbmlWorkFlow;
        }

        /// <summary>
        /// Takes the document from its current activity to the first stage that ends it, as the
        /// screens do: oncmdAccept takes a pending activity, and oncmdSubmitDoc forwards it to the
        /// stage BindWorkFlow picks, the first of the next sequence. Returns the activity there.
        /// </summary>
        public static dbmlWorkFlowActivityView Walk(ObservableCollection<dbmlWorkFlow> stages, dbmlWorkFlowActivityView current, Func<dbmlWorkFlow, bool> ends)
        {
            while (true)
            {
                if (current.UserId == 0)
                {
                    current = Send(Activities(Accept(current)), true);
                }
                dbmlWorkFlow stage = stages.Single(w => w.WorkFlowId == current.WorkFlowId);
                if (ends(stage))
                {
                    return current;
                }
                current = Send(HandOver(current, CommonHardCodeFunctions.GetForwardStatus(), stages.First(w => w.Sequence == stage.Sequence + 1).WorkFlowId));
            }
        }

        /// <summary>Sends the rows as the screens do and returns the document's current activity.</summary>
        public static dbmlWorkFlowActivityView Send(ObservableCollection<dbmlWorkFlowActivityView> rows, bool blnEdit = false)
        {
            returndbmlWorkFlowActivity moved = null;
            if (blnEdit)
            {
                new CommonWCFAgent().WorkFlowActivityEdit(rows, (s, e) => moved = e.Result);
            }
            else
            {
                new CommonWCFAgent().WorkFlowActivityInsert(rows, (s, e) => moved = e.Result);
            }
            Assert.True(moved.objdbmlStatus.StatusId == 1, moved.objdbmlStatus.Status);
            return moved.objdbmlWorkFlowActivity.Single();
        }

        public static List<T> Rows<T>(DataServiceQuery query)
        {
            return ((IEnumerable)query).Cast<T>().ToList();
        }
    }
}
