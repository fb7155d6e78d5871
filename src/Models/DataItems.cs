namespace FICModule.Models
{
    /// <summary>
    /// The model that IDataService.GetModel returns; no screen reads a member of it.
    /// </summary>
    public class DataItems
    {
    }
}
