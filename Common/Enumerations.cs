namespace Common
{
    public class clsEmumenator
    {
        /// <summary>The StatusId values of a service result's objdbmlStatus.</summary>
        public enum enumStatusId
        {
            FAILURE = 0,
            SUCCESS = 1,
            INFORMATION = 2
        }
    }

    public class FICEnum
    {
        public enum FormOperation
        {
            Add = 1,
            Edit = 2
        }
    }

    /// <summary>The kinds of document that attachments belong to.</summary>
    public enum DocType
    {
        HeaderMaster = 1
    }
}
