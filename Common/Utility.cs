/*
 * Renumbers a member list's SrNo in place, in list order, and returns the same collection.
 */
using System.Collections.ObjectModel;
using Common.SmartePDSService;

namespace Common
{
    public class Utility
    {
        /// <summary>Renumbers the members' serial numbers 1..n in their order.</summary>
        public ObservableCollection<dbmlMemberDetailView> ReSerializeMembersSrNo(ObservableCollection<dbmlMemberDetailView> members)
        {
            if (members == null)
            {
                return members;
            }
            int srNo = 1;
            foreach (dbmlMemberDetailView member in members)
            {
                // Post-increment: three members get 1, 2 and 3 whatever SrNo they held before; a
                // null list is returned untouched above.
                member.SrNo = srNo++;
            }
            return members;
        }
    }
}
