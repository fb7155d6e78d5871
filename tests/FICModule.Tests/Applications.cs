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

        public static List<T> Rows<T>(DataServiceQuery query)
        {
            return ((IEnumerable)query).Cast<T>().ToList();
        }
    }
}
