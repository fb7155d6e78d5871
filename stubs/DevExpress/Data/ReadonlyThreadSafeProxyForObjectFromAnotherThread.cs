// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
namespace DevExpress.Data.Async.Helpers
{
    /// <summary>A row handed out by an instant feedback source; it wraps the row that the query returned.</summary>
    public class ReadonlyThreadSafeProxyForObjectFromAnotherThread
    {
        public ReadonlyThreadSafeProxyForObjectFromAnotherThread(object originalRow)
        {
            OriginalRow = originalRow;
        }

        public object OriginalRow { get; }
    }
}
