using System.ServiceModel;

namespace Common.SmartePDSService
{
    public partial interface IMasterWCFService
    {
        /// <summary>The fair price shops of an office (ucRationCard's shop lookup).</summary>
        [OperationContract]
        returndbmlFPS FPSGetByOfficeId(int intOfficeId);
    }
}
