namespace Common
{
    public class clsEmumenator
    {
        /// <summary>The StatusId values of a service result's objdbmlStatus.</summary>
        public enum enumStatusId
        {
            FAILURE = 0,
            SUCCESS = 1,
            INFORMATION = 5
        }
    }

    public class FICEnum
    {
        /// <summary>The operations on a form, by the id of their activity right.</summary>
        public enum FormOperation
        {
            Edit = 24
        }
    }

    /// <summary>The kinds of document that attachments belong to.</summary>
    public enum DocType
    {
        HeaderMaster = 1
    }
}
