/*
 * Static session values shared by the whole process; MasterWCFagent reads OfficeId and UserId when
 * each rights call runs.
 */
namespace Common
{
    /// <summary>The signed-in user's session values, filled at sign-in.</summary>
    public static class SecurityInfoClient
    {
        /// <summary>
        /// Zero until sign-in sets it, as an int defaults to zero.
        /// </summary>
        public static int UserId { get; set; }
        public static int OfficeId { get; set; }
        public static int PortLoginTypePropId { get; set; }
        /// <summary>
        /// Day, month, then four-digit year unless sign-in replaces it.
        /// </summary>
        public static string DateFormat { get; set; } = "dd/MM/yyyy";
        /// <summary>
        /// Null when no state is set.
        /// </summary>
        public static int? StateId { get; set; }
        public static string StateEnglish { get; set; }
        public static string StateHindi { get; set; }
        public static int? DistrictId { get; set; }
        public static string DistrictEnglish { get; set; }
        public static string DistrictHindi { get; set; }
        public static int? TehsilId { get; set; }
        public static string TehsilEnglish { get; set; }
        public static string TehsilHindi { get; set; }
    }
}
