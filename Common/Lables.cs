/*
 * Fixed user-facing messages, as constants the screens share.
 */
namespace Common
{
    /// <summary>The screens' fixed message texts.</summary>
    public static class Lables
    {
        public const string PleaseUpdateOrCancelPreviousRecord = "Please update or cancel the previous record first.";
    }

    public static class Constants
    {
        /// <summary>
        /// Consts are inlined into callers at compile time.
        /// </summary>
        public const string DoesNotRecord = "No record found.";
    }
}
