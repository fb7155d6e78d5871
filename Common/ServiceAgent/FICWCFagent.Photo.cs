/*
 * Reads a member's photo by unique member id and saves one, each as a blocking server call.
 */
using Common.SmartePDSService;

namespace Common.ServiceAgent.FICWCFAgent
{
    /// <summary>The photos of members.</summary>
    public partial class FICWCFagent
    {
        public dbmlPhoto PhotoGetByUniqueMemberId(int intUniqueMemberId)
        {
            return Call(service => service.PhotoGetByUniqueMemberId(intUniqueMemberId));
        }

        public dbmlStatus PhotoSave(dbmlPhoto objdbmlPhoto)
        {
            // Returns only a status, not the stored photo.
            return Call(service => service.PhotoSave(objdbmlPhoto));
        }
    }
}
