#region NameSpaces..
using FICModule.Models;
using DevExpress.Xpf.Grid;
#endregion
namespace FICModule.Services
{
    /// <summary>
    /// Summary for the IDataService interface.
    /// </summary>
    public interface IDataService
    {
        /// <summary>
        /// Returns the model that backs this screen.
        /// </summary>
        DataItems GetModel();
    }
}
