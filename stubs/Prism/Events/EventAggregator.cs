// Stand-in for Prism 4 (not served by any registry): FICModule only has IEventAggregator injected and
// uses no member of it, so the interface is empty; EventAggregator lets a shell register an instance.
namespace Microsoft.Practices.Prism.Events
{
    public interface IEventAggregator
    {
    }

    public class EventAggregator : IEventAggregator
    {
    }
}
