using System;
using System.Data.Services.Client;
using System.ServiceModel;
using System.Threading;
using System.Windows.Threading;

namespace Common.ServiceAgent
{
    /// <summary>
    /// Calls one service contract of the ration-card server over WCF (BasicHttpBinding) at the
    /// address from ServiceSettings.
    /// </summary>
    public abstract class WCFAgentBase<TService>
    {
        private readonly string _serviceName;
        private ChannelFactory<TService> _factory;

        protected WCFAgentBase(string serviceName)
        {
            _serviceName = serviceName;
        }

        private ChannelFactory<TService> Factory
        {
            get
            {
                if (_factory == null)
                {
                    BasicHttpBinding binding = new BasicHttpBinding();
                    binding.MaxReceivedMessageSize = int.MaxValue;
                    binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                    binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                    _factory = new ChannelFactory<TService>(binding, new EndpointAddress(ServiceSettings.ServiceAddress(_serviceName)));
                }
                return _factory;
            }
        }

        /// <summary>Drops the channel factory, so that the next call opens a new one.</summary>
        public void reset()
        {
            if (_factory != null)
            {
                _factory.Abort();
                _factory = null;
            }
        }

        /// <summary>A context on the server's data service, for the DS... queries.</summary>
        public DataServiceContext GetDataServiceClient()
        {
            DataServiceContext context = new DataServiceContext(ServiceSettings.DataServiceAddress);
            context.IgnoreMissingProperties = true;
            context.MergeOption = MergeOption.NoTracking;
            return context;
        }

        protected T Call<T>(Func<TService, T> operation)
        {
            TService channel = Factory.CreateChannel();
            IClientChannel clientChannel = (IClientChannel)channel;
            try
            {
                T result = operation(channel);
                clientChannel.Close();
                return result;
            }
            catch
            {
                clientChannel.Abort();
                throw;
            }
        }

        /// <summary>
        /// Makes the call, then hands its result, or its error, to completed: as a generated
        /// client's ...Completed, after the caller has returned (and after the Loaded pass), on the
        /// caller's dispatcher; at once where the calling thread runs none.
        /// </summary>
        protected void Call<T>(Func<TService, T> operation, Action<T, Exception> completed)
        {
            Dispatcher dispatcher = Dispatcher.FromThread(Thread.CurrentThread);
            T result = default(T);
            Exception error = null;
            try
            {
                result = Call(operation);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            if (dispatcher == null)
                completed(result, error);
            else
                dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => completed(result, error)));
        }
    }
}
