// Stand-in for Prism 4 (not served by any registry): only the members FICModule and its shell use.
namespace Microsoft.Practices.Prism.Modularity
{
    /// <summary>A module: the shell creates it and calls Initialize once.</summary>
    public interface IModule
    {
        void Initialize();
    }
}
