// Stand-in for the ration-card server (its WCF services and data service; not available here): the entity sets of its data service.
using System.Collections.Generic;
using System.Linq;
using Common.WCFDataServiceRefrence;
using RationCardServer.Store;

namespace RationCardServer
{
    /// <summary>
    /// The entity sets of the data service (the agents' DS... queries), built from the tables on
    /// each request. The set name is the entity class name.
    /// </summary>
    public class DataServiceFeeds
    {
        private readonly RationCardStore store;

        public DataServiceFeeds(RationCardStore store)
        {
            this.store = store;
        }

        /// <summary>The current rows of the named set as its entity objects, or null for an unknown set.</summary>
        public IEnumerable<object> EntitySet(string strName)
        {
            lock (store.SyncRoot)
            {
                List<Row> activeCards = store.Table(RationCardStore.RationCard).Where(RationCardStore.IsActive).Select(store.ComponentRow).ToList();
                switch (strName)
                {
                    case "edmxActiveRationCardView":
                        return Entities<edmxActiveRationCardView>(activeCards);
                    case "edmxRationCardToSurrenderView":
                        // The cards an approved complete surrender left without members of their own,
                        // holding transfer members that no new card has taken yet, in the state of the
                        // surrender's header.
                        List<Row> surrendered = activeCards.Where(c => store.Members(c.Int("RationCardId")).Count == 0
                            && store.TransferMembersToTake(c.Int("RationCardId")).Count > 0).ToList();
                        foreach (Row card in surrendered)
                        {
                            card["StateId"] = store.HeadersOfCard(card.Int("RationCardId")).First().Get("StateId");
                        }
                        return Entities<edmxRationCardToSurrenderView>(surrendered);
                    case "edmxRCHeaderSearchView":
                        return Entities<edmxRCHeaderSearchView>(store.HeaderSearchRows());
                    case "edmxRCHeaderOnlySearchBPView":
                        return Entities<edmxRCHeaderOnlySearchBPView>(store.HeaderSearchRows());
                    case "edmxRCHeaderView":
                        return Entities<edmxRCHeaderView>(store.HeaderSearchRows());
                    case "edmxRCMemberSearchView":
                        return Entities<edmxRCMemberSearchView>(store.Table(RationCardStore.Member).Select(store.MemberSearchRow));
                    case "edmxRCDeactivationView":
                        return Entities<edmxRCDeactivationView>(store.Table(RationCardStore.RCDeactivation));
                    case "edmxState":
                        return Entities<edmxState>(store.Table(RationCardStore.State));
                    case "edmxDistrict":
                        return Entities<edmxDistrict>(store.Table(RationCardStore.District));
                    case "edmxTehsil":
                        return Entities<edmxTehsil>(store.Table(RationCardStore.Tehsil));
                    case "edmxVillageTown":
                        return Entities<edmxVillageTown>(store.Table(RationCardStore.VillageTown));
                    case "edmxMastersCollection":
                        return Entities<edmxMastersCollection>(store.Table(RationCardStore.MastersCollection));
                    default:
                        return null;
                }
            }
        }

        private static List<object> Entities<T>(IEnumerable<Row> rows) where T : new()
        {
            return rows.Select(r => (object)r.To<T>()).ToList();
        }
    }
}
