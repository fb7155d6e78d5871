namespace Common
{
    public static class CommonFunctions
    {
        /// <summary>
        /// True when the card's persons were taken over from a surrendered card, that is for a
        /// card issued against a surrender.
        /// </summary>
        public static bool AllowUpdatePersonDetails(int intBusinessProcessId, int intRationCardId)
        {
            return intBusinessProcessId == CommonHardCodeFunctions.GetAgainstSurrenderBPId() && intRationCardId > 0;
        }
    }
}
