namespace Common
{
    /// <summary>A status that the submit and change-status windows offer for a document.</summary>
    public class ActivityStatus
    {
        public int? StatusId { get; set; }
        public string Status { get; set; }
    }
}
