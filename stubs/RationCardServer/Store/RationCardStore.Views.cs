// Stand-in for the ration-card server (its WCF services and data service; not available here): the joined rows its searches and views return.
using System.Collections.Generic;
using System.Linq;

namespace RationCardServer.Store
{
    // The joined rows that the searches and views return, built from the stored tables.
    public partial class RationCardStore
    {
        /// <summary>A card as its component view shows it: the card with its contact columns.</summary>
        public Row ComponentRow(Row card)
        {
            Row row = card.Copy();
            row["MobileNo"] = card.Get("ZZMobileNo");
            row["EmailId"] = card.Get("ZZEmailId");
            row["HOFName"] = card.Get("ApplicantName");
            return row;
        }

        /// <summary>An application header with the card it made: head of family, numbers, date.</summary>
        public Row HeaderSearchRow(Row header)
        {
            Row row = header.Copy();
            row["AcknowledgementId"] = header.Int("AcknowledgementNo");
            Row card = FindCard(header.Int("RationCardId")) ?? FindCard(header.Int("Set1RCId"));
            if (card != null)
            {
                row["HOFName"] = card.Get("ApplicantName");
                row["ManualRCNo"] = card.Get("ManualRCNo");
                row["OldRCNo"] = card.Get("OldRCNo");
                row["SmartCardNo"] = card.Get("SmartCardNo");
                row["ApplicationDate"] = card.Date("ApplicationDate") ?? header.Date("CreateDate");
            }
            else
            {
                row["ApplicationDate"] = header.Date("CreateDate");
            }
            return row;
        }

        public List<Row> HeaderSearchRows()
        {
            return Table(RCHeader).OrderBy(h => h.Int("AcknowledgementNo")).Select(HeaderSearchRow).ToList();
        }

        /// <summary>An active card as a row of a deactivation's cards list, not yet saved.</summary>
        public Row DeactivationDetailRow(Row card)
        {
            Row row = new Row();
            row["DeactivationDetailId"] = 0;
            row["DeactivationId"] = 0;
            row["RationCardId"] = card.Int("RationCardId");
            row["RCId"] = card.Int("RCId") != 0 ? card.Int("RCId") : card.Int("RationCardId");
            row["ManualRCNo"] = card.Get("ManualRCNo");
            row["SmartCardNo"] = card.Get("SmartCardNo");
            row["HOFName"] = card.Get("ApplicantName");
            row["RCTypeId"] = card.Int("RCTypeMCId");
            Row type = Find(MastersCollection, "MastersCollectionId", card.Int("RCTypeMCId"));
            row["ZZRCType"] = type == null ? null : type.Get("Name");
            row["ZZApplicantPhoneNo"] = card.Get("ZZMobileNo");
            row["ZZShopOwnerName"] = card.Get("ZZShopName");
            row["ZZShopPhonNo"] = card.Get("ZZShopPhoneNo");
            return row;
        }

        /// <summary>A member with the card it is on, for the search by member name.</summary>
        public Row MemberSearchRow(Row member)
        {
            Row row = member.Copy();
            row["MemberName"] = member.Get("NameEnglish");
            row["Set1RCId"] = member.Int("RationCardId");
            Row card = FindCard(member.Int("RationCardId"));
            row["ManualRCNo"] = card == null ? null : card.Get("ManualRCNo");
            return row;
        }
    }
}
