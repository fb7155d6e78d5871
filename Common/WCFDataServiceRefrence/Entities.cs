/*
 * Client-side types for the server's OData data service; DataServiceKey names each type's key
 * property, by which the data service client tells entities apart. The three header views form one
 * chain: edmxRCHeaderView holds the core columns, edmxRCHeaderOnlySearchBPView adds RationCardId,
 * and edmxRCHeaderSearchView adds the application date and office, all keyed by AcknowledgementId.
 * The place types chain by parent id, from state to district to tehsil to village.
 */
using System;
using System.Data.Services.Common;

namespace Common.WCFDataServiceRefrence
{
    // The entities of the server's data service (OData), each read from the entity set of its
    // own name.

    [DataServiceKey("RationCardId")]
    public class edmxActiveRationCardView
    {
        public int RationCardId { get; set; }
        public string ManualRCNo { get; set; }
        public string OldRCNo { get; set; }
        public string SmartCardNo { get; set; }
        public string HOFName { get; set; }
        public int OfficeId { get; set; }
    }

    // The three header views are one row with more or fewer columns, so a search row
    // (edmxRCHeaderSearchView) is also the narrower view that each host of the search window reads.
    [DataServiceKey("AcknowledgementId")]
    public class edmxRCHeaderSearchView : edmxRCHeaderOnlySearchBPView
    {
        /// <summary>
        /// Nullable, so a header with no application date reads as null.
        /// </summary>
        public DateTime? ApplicationDate { get; set; }
        public int OfficeId { get; set; }
    }

    [DataServiceKey("MemberDetailId")]
    public class edmxRCMemberSearchView
    {
        public int MemberDetailId { get; set; }
        public string MemberName { get; set; }
        public string ManualRCNo { get; set; }
        public int? Set1RCId { get; set; }
    }

    [DataServiceKey("AcknowledgementId")]
    public class edmxRCHeaderOnlySearchBPView : edmxRCHeaderView
    {
        /// <summary>
        /// Held as a string here, while RationCardId is an int in the other entities.
        /// </summary>
        public string RationCardId { get; set; }
    }

    [DataServiceKey("AcknowledgementId")]
    public class edmxRCHeaderView
    {
        public int AcknowledgementId { get; set; }
        public int BPId { get; set; }
        public string HOFName { get; set; }
        public string ManualRCNo { get; set; }
        public int? Set1RCId { get; set; }
    }

    [DataServiceKey("RationCardId")]
    public class edmxRationCardToSurrenderView
    {
        public int RationCardId { get; set; }
        public string ManualRCNo { get; set; }
        public string HOFName { get; set; }
        /// <summary>
        /// Nullable; cwActiveSurrenderSearchView's query selects these rows by a state id.
        /// </summary>
        public int? StateId { get; set; }
    }

    [DataServiceKey("DeactivationId")]
    public class edmxRCDeactivationView
    {
        public int DeactivationId { get; set; }
        public int BPId { get; set; }
        public string DeactivationNo { get; set; }
        public DateTime? DeactivationDate { get; set; }
    }

    [DataServiceKey("StateId")]
    public class edmxState
    {
        public int StateId { get; set; }
        public string StateEnglish { get; set; }
    }

    [DataServiceKey("DistrictId")]
    public class edmxDistrict
    {
        public int DistrictId { get; set; }
        /// <summary>
        /// Parent link to edmxState; edmxTehsil and edmxVillageTown point up the chain the same way
        /// through DistrictId and TehsilId.
        /// </summary>
        public int StateId { get; set; }
        public string DistrictEnglish { get; set; }
    }

    [DataServiceKey("TehsilId")]
    public class edmxTehsil
    {
        public int TehsilId { get; set; }
        public int DistrictId { get; set; }
        public string Tehsil { get; set; }
    }

    [DataServiceKey("VillageTownId")]
    public class edmxVillageTown
    {
        public int VillageTownId { get; set; }
        public int TehsilId { get; set; }
        public string VillageTown { get; set; }
    }

    [DataServiceKey("MastersCollectionId")]
    public class edmxMastersCollection
    {
        public int MastersCollectionId { get; set; }
        /// <summary>
        /// ucMember loads its relation list with a query by business process id given the relation
        /// type id, so this column groups lookup lists as well as business processes.
        /// </summary>
        public int BusinessProcessId { get; set; }
        public string Name { get; set; }
    }
}
