using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Services.Client;
using System.Linq;
using Common;
using Common.SmartePDSService;

namespace FICModule.Tests
{
    /// <summary>Requests built the way the screens build them, and reading a data-service query.</summary>
    internal static class Applications
    {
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

        public static List<T> Rows<T>(DataServiceQuery query)
        {
            return ((IEnumerable)query).Cast<T>().ToList();
        }
    }
}
