// Stand-in for Prism 4's interaction requests (not served by any registry): only the members FICModule uses.
// Raise with no subscriber runs the callback directly, so a view model's continuation still runs.
using System;

namespace Microsoft.Practices.Prism.Interactivity.InteractionRequest
{
    public class Notification
    {
        public string Title { get; set; }

        public object Content { get; set; }
    }

    public class Confirmation : Notification
    {
        public bool Confirmed { get; set; }
    }

    public class InteractionRequestedEventArgs : EventArgs
    {
        public InteractionRequestedEventArgs(Notification context, Action callback)
        {
            Context = context;
            Callback = callback;
        }

        public Notification Context { get; private set; }

        /// <summary>To be called by whoever handled the request (e.g. after closing a dialog).</summary>
        public Action Callback { get; private set; }
    }

    public interface IInteractionRequest
    {
        event EventHandler<InteractionRequestedEventArgs> Raised;
    }

    public class InteractionRequest<T> : IInteractionRequest where T : Notification
    {
        public event EventHandler<InteractionRequestedEventArgs> Raised;

        public void Raise(T context)
        {
            Raise(context, c => { });
        }

        public void Raise(T context, Action<T> callback)
        {
            Action done = () =>
            {
                if (callback != null)
                    callback(context);
            };

            EventHandler<InteractionRequestedEventArgs> handler = Raised;
            if (handler != null)
                handler(this, new InteractionRequestedEventArgs(context, done));
            else
                done();
        }
    }
}
