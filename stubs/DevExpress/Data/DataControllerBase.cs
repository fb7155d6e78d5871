// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
namespace DevExpress.Data
{
    public abstract class DataControllerBase
    {
        /// <summary>The handle of no row; the same value as DataControlBase.InvalidRowHandle.</summary>
        public const int InvalidRow = int.MinValue;
    }
}
