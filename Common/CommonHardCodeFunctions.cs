/*
 * Every getter takes no arguments and returns a fixed number, and the values fall into bands by
 * kind. Activities are 21 to 27, statuses 11 to 22, workflow types 31 to 37, tabs 101 to 142,
 * modification types 201 to 208 and SMS ids 301 to 307. Property and type ids are mostly in the
 * four hundreds, and business processes are spread widely. The four list builders at the end wrap
 * status getters as ActivityStatus choices, each stage offering its own subset. Values repeat
 * across kinds, so an id means something only when compared with ids of the same kind.
 */
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// The fixed ids of the ration-card masters (business processes, statuses, activities, workflow
    /// types, tab elements, SMS numbers, properties). The server's seed data uses the same numbers.
    /// </summary>
    public static class CommonHardCodeFunctions
    {
        /// <summary>
        /// Activity ids run from 21 to 27 and overlap the status band: 21 is also GetRevertStatus
        /// and 22 is also GetSubmitStatus, so a bare 21 or 22 says nothing unless its field tells
        /// which kind it is.
        /// </summary>
        public static int GetAcceptActivityId()
        {
            return 22;
        }

        public static int GetAddActivityId()
        {
            return 21;
        }

        public static int GetAddNewMemberModiId()
        {
            return 201;
        }

        public static int GetAgainstSurrenderAddressTabId()
        {
            return 101;
        }

        public static int GetAgainstSurrenderAttachmentTabId()
        {
            return 102;
        }

        /// <summary>
        /// CommonFunctions.AllowUpdatePersonDetails compares a business process id with this value.
        /// The same number 1 is returned by GetStateId, so a state id passed here by mistake would
        /// still match.
        /// </summary>
        public static int GetAgainstSurrenderBPId()
        {
            return 1;
        }

        public static int GetAgainstSurrenderInspectionTabId()
        {
            return 103;
        }

        public static int GetAgainstSurrenderMemberTabId()
        {
            return 104;
        }

        public static int GetAgainstSurrenderRationCardTabId()
        {
            return 105;
        }

        public static int GetAgainstSurrenderSMSInformationId()
        {
            return 106;
        }

        public static int GetAgeCorrectionModiId()
        {
            return 202;
        }

        /// <summary>
        /// Returns int?, like GetForwardStatus, GetRejectStatus, GetRevertStatus and
        /// GetTransferWorkFlowTypeId, so the value goes straight into ActivityStatus.StatusId.
        /// Comparing it with a plain int uses the lifted == operator.
        /// </summary>
        public static int? GetApproveStatus()
        {
            return 11;
        }

        public static int GetApproveWorkTypeFlowId()
        {
            return 31;
        }

        public static int GetBogusDeactivationTabId()
        {
            return 107;
        }

        public static int GetCardInstructionWorkFlowTypeId()
        {
            return 32;
        }

        public static int GetChangeAddressModiId()
        {
            return 203;
        }

        public static int GetChangeHOFAttachmentTabId()
        {
            return 108;
        }

        public static int GetChangeHOFCategoryModificationTypeId()
        {
            return 204;
        }

        public static int GetChangeHOFTabId()
        {
            return 109;
        }

        public static int GetChangeOfHOFBPId()
        {
            return 2;
        }

        public static int GetChangeStatusActivityId()
        {
            return 23;
        }

        /// <summary>
        /// Status 12, inside the 11 to 22 status band, but none of the ActivityStatus lists below
        /// offers it.
        /// </summary>
        public static int GetCloseRCHeaderStatusId()
        {
            return 12;
        }

        public static int GetCreateBatchRCBPId()
        {
            return 1203;
        }

        public static int GetCreateWorkFlowTypeId()
        {
            return 33;
        }

        public static int GetCylinderTypeNOId()
        {
            return 441;
        }

        public static int GetDeleteMemberModiId()
        {
            return 205;
        }

        public static int GetDuplicateAttacmentTabId()
        {
            return 110;
        }

        public static int GetDuplicateFeeCollectionTabId()
        {
            return 111;
        }

        public static int GetDuplicateRCBPId()
        {
            return 4;
        }

        public static int GetEditActivityId()
        {
            return 24;
        }

        /// <summary>
        /// Returns 13, the same number as GetReactivateRCBPId, so compare it only with status
        /// fields and never with a business process id.
        /// </summary>
        public static int GetFIC_StatusStart()
        {
            return 13;
        }

        public static int GetFICTypeAAYId()
        {
            return 401;
        }

        public static int GetFICTypeAPLId()
        {
            return 402;
        }

        public static int GetFICTypeBPLId()
        {
            return 403;
        }

        public static int GetFinalWorkFlowTypeId()
        {
            return 34;
        }

        /// <summary>
        /// Forward is 14, which is also GetSearchRCBPId, so a status and a business process id must
        /// not be compared with each other.
        /// </summary>
        public static int? GetForwardStatus()
        {
            return 14;
        }

        public static int GetFPSChangesModiId()
        {
            return 206;
        }

        public static int GetFreshAddressTabId()
        {
            return 112;
        }

        public static int GetFreshAttachmentTabId()
        {
            return 113;
        }

        public static int GetFreshInspectionTabId()
        {
            return 114;
        }

        public static int GetFreshInterIslandBPId()
        {
            return 1537;
        }

        public static int GetFreshMemberTabId()
        {
            return 115;
        }

        public static int GetFreshRationCardTabId()
        {
            return 116;
        }

        public static int GetFreshRCBPId()
        {
            return 6;
        }

        public static int GetFreshSMSInformationId()
        {
            return 117;
        }

        public static int GetGasConnectionTypeId()
        {
            return 442;
        }

        /// <summary>
        /// Returns 18, the same number as GetRejectStatus. Nothing in this class links the two, and
        /// none of the status lists uses this getter.
        /// </summary>
        public static int GetHOFAge()
        {
            return 18;
        }

        public static int GetHOFChangReasonPropertiesTypeId()
        {
            return 443;
        }

        /// <summary>
        /// Unlike the approve, forward, reject and revert getters, this returns plain int.
        /// GetActivityStatusListHold converts it to int? implicitly when filling StatusId.
        /// </summary>
        public static int GetHoldStatus()
        {
            return 15;
        }

        public static int GetInspectionWorkFlowTypeId()
        {
            return 35;
        }

        public static int GetLPGDeLinkTabId()
        {
            return 118;
        }

        public static int GetLPGLinkBPId()
        {
            return 7;
        }

        public static int GetLPGLinkTabId()
        {
            return 119;
        }

        public static int GetMarkWorkFlowTypeId()
        {
            return 36;
        }

        public static int GetModificationAddressTabId()
        {
            return 120;
        }

        public static int GetModificationAttachmentTabId()
        {
            return 121;
        }

        public static int GetModificationMemberTabId()
        {
            return 122;
        }

        public static int GetModificationModiTypeTabId()
        {
            return 123;
        }

        public static int GetModificationRationCardTabId()
        {
            return 124;
        }

        public static int GetModifyHOFAddressTabId()
        {
            return 125;
        }

        public static int GetModifyHOFAttachmentTabId()
        {
            return 126;
        }

        public static int GetModifyHOFBPId()
        {
            return 1137;
        }

        public static int GetModifyHOFMemberTabId()
        {
            return 127;
        }

        public static int GetModifyHOFModiTypeTabId()
        {
            return 128;
        }

        public static int GetModifyHOFRationCardTabId()
        {
            return 129;
        }

        public static int GetModifyRCBPId()
        {
            return 1011;
        }

        public static int GetNameCorrectionModiId()
        {
            return 207;
        }

        public static int GetOldAddressTypeId()
        {
            return 411;
        }

        public static int GetOpenStatus()
        {
            return 16;
        }

        public static int GetOtherModiId()
        {
            return 208;
        }

        public static int GetPendingActivityId()
        {
            return 25;
        }

        public static int GetPendingStatus()
        {
            return 17;
        }

        public static int GetPermanentAddressTypeId()
        {
            return 412;
        }

        public static int GetPresentAddressTypeId()
        {
            return 413;
        }

        public static int GetRationCardDeActivationReasonBPId()
        {
            return 10;
        }

        public static int GetRationCatdReactivationTabId()
        {
            return 130;
        }

        public static int GetRCAddressDetailTabId()
        {
            return 131;
        }

        public static int GetRCAttachmentDetailTabId()
        {
            return 132;
        }

        public static int GetRCCorrectionBPId()
        {
            return 1007;
        }

        public static int GetRCDetailTabId()
        {
            return 133;
        }

        public static int GetRCReactivationAttacmentTabId()
        {
            return 134;
        }

        public static int GetRCUpdateBPId()
        {
            return 1258;
        }

        public static int GetReactivateRCBPId()
        {
            return 13;
        }

        public static int? GetRejectStatus()
        {
            return 18;
        }

        public static int GetRelationTypeHOFHusbandId()
        {
            return 421;
        }

        /// <summary>
        /// The only negative value returned here, so no other getter in this class can collide with
        /// it.
        /// </summary>
        public static int GetRelationTypeHOFSelfId()
        {
            return -2;
        }

        public static int GetRelationTypeId()
        {
            return 423;
        }

        public static int GetReleaseActivityId()
        {
            return 26;
        }

        public static int GetReleaseStatus()
        {
            return 19;
        }

        /// <summary>
        /// Revert pending (20) is a separate status from revert (21), and none of the lists below
        /// offers it.
        /// </summary>
        public static int GetRevertPendingStatus()
        {
            return 20;
        }

        public static int? GetRevertStatus()
        {
            return 21;
        }

        public static int GetSearchRCBPId()
        {
            return 14;
        }

        public static int GetSMSToApplicantForAckNoAndAppDate()
        {
            return 301;
        }

        public static int GetSMSToApplicantForArroveApp()
        {
            return 302;
        }

        public static int GetSMSToApplicantForModificationAddNewMwmber()
        {
            return 303;
        }

        public static int GetSMSToApplicantForModificationChangeHOFCategory()
        {
            return 304;
        }

        public static int GetSMSToApplicantForRejectApp()
        {
            return 305;
        }

        public static int GetSMSToFPSownerDeactivetFIC()
        {
            return 306;
        }

        public static int GetSMSToFPSownerForModificationChangeFPS()
        {
            return 307;
        }

        public static int GetSplitAddress2TabId()
        {
            return 135;
        }

        public static int GetSplitAttachment2TabId()
        {
            return 136;
        }

        public static int GetSplitInspection2TabId()
        {
            return 137;
        }

        public static int GetSplitMember2TabId()
        {
            return 138;
        }

        public static int GetSplitRationCard2TabId()
        {
            return 139;
        }

        public static int GetSplitSMSInfoTabId()
        {
            return 140;
        }

        public static int GetSplitSplitMembersTabId()
        {
            return 141;
        }

        /// <summary>
        /// State 1 shares its number with GetAgainstSurrenderBPId; the two belong to unrelated
        /// fields.
        /// </summary>
        public static int GetStateId()
        {
            return 1;
        }

        public static int GetSubmitActivityId()
        {
            return 27;
        }

        /// <summary>
        /// Submit (22) is not offered by any list below, so it can only be set by code that uses
        /// this getter directly.
        /// </summary>
        public static int GetSubmitStatus()
        {
            return 22;
        }

        public static int GetSurrenderCompleteTypeId()
        {
            return 431;
        }

        /// <summary>
        /// Surrender type ids are not contiguous: partial is 196, partial with HOF is 197 and
        /// complete is 431. A range check around the four hundreds would miss the two partial
        /// types.
        /// </summary>
        public static int GetSurrenderPartialTypeId()
        {
            return 196;
        }

        public static int GetSurrenderPartialWithHOFTypeId()
        {
            return 197;
        }

        public static int GetSurrenderTypePropertiesTypeId()
        {
            return 430;
        }

        public static int GetSuspentionDeactivationTabId()
        {
            return 142;
        }

        /// <summary>
        /// Returns int? although the other workflow type getters return int; it compares with an
        /// int through the lifted == operator.
        /// </summary>
        public static int? GetTransferWorkFlowTypeId()
        {
            return 37;
        }

        /// <summary>Every status a document can be moved to.</summary>
        public static List<ActivityStatus> GetActivityStatusList()
        {
            // Builds a fresh list on every call, so a caller may sort or remove entries without
            // changing what the next caller gets. StatusId holds the value and Status only the
            // text shown, in the order Forward, Approve, Reject, Revert.
            return new List<ActivityStatus>
            {
                new ActivityStatus { StatusId = GetForwardStatus(), Status = "Forward" },
                new ActivityStatus { StatusId = GetApproveStatus(), Status = "Approve" },
                new ActivityStatus { StatusId = GetRejectStatus(), Status = "Reject" },
                new ActivityStatus { StatusId = GetRevertStatus(), Status = "Revert" }
            };
        }

        /// <summary>The statuses of the create stage: a new document can only go forward.</summary>
        public static List<ActivityStatus> GetActivityStatusListCreate()
        {
            // A selector bound to this list has exactly one choice, Forward (14).
            return new List<ActivityStatus>
            {
                new ActivityStatus { StatusId = GetForwardStatus(), Status = "Forward" }
            };
        }

        /// <summary>The statuses of the approving stage.</summary>
        public static List<ActivityStatus> GetActivityStatusListApprove()
        {
            // The full list minus Forward: once a document reaches approval it can be approved
            // (11), rejected (18) or reverted (21).
            return new List<ActivityStatus>
            {
                new ActivityStatus { StatusId = GetApproveStatus(), Status = "Approve" },
                new ActivityStatus { StatusId = GetRejectStatus(), Status = "Reject" },
                new ActivityStatus { StatusId = GetRevertStatus(), Status = "Revert" }
            };
        }

        /// <summary>The statuses of a document's hold and release.</summary>
        public static List<ActivityStatus> GetActivityStatusListHold()
        {
            // Hold (15) and Release (19) come from int getters and are converted to int? here;
            // neither appears in the other three lists.
            return new List<ActivityStatus>
            {
                new ActivityStatus { StatusId = GetHoldStatus(), Status = "Hold" },
                new ActivityStatus { StatusId = GetReleaseStatus(), Status = "Release" }
            };
        }
    }
}
