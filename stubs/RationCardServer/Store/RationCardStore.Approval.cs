// Stand-in for the ration-card server (its WCF services and data service; not available here): what an approved application changes on the cards beside its own.
using System.Collections.Generic;
using System.Linq;

namespace RationCardServer.Store
{
    public partial class RationCardStore
    {
        /// <summary>
        /// Applies an approved application (its card, the document) to the cards beside it: a
        /// split makes both its cards active and closes the card it split; the members the
        /// application surrendered (its transfer members) leave the card it was made from.
        /// </summary>
        private void ApplyApproval(Row document)
        {
            int intRationCardId = document.Int("RationCardId");
            foreach (Row header in Where(RCHeader, "Set3RCId", intRationCardId))
            {
                FindCard(header.Int("Set2RCId"))["StatusPropertyId"] = ApproveStatus;
                FindCard(header.Int("Set3RCId"))["StatusPropertyId"] = ApproveStatus;
                FindCard(header.Int("Set1RCId"))["StatusPropertyId"] = CloseStatus;
            }
            List<int> surrendered = TransferMembers(intRationCardId).Select(m => m.Int("MemberId")).ToList();
            Table(Member).RemoveAll(m => m.Int("RationCardId") == document.Int("LinkId") && surrendered.Contains(m.Int("MemberId")));
        }
    }
}
