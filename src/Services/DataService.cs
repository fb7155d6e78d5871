#region NameSpaces..
using FICModule.Models;
#endregion
namespace FICModule.Services
{
    /// <summary>
    /// The data service that ModuleInit registers for IDataService; the screens take it in but read nothing from it.
    /// </summary>
    public class DataService : IDataService
    {
        public DataItems GetModel()
        {
            return new DataItems();
        }
    }
}
