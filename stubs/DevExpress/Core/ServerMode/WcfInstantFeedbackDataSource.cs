// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Services.Client;
using System.Reflection;
using System.Runtime.ExceptionServices;
using DevExpress.Data.Async.Helpers;
using DevExpress.Xpf.Core.DataSources;

namespace DevExpress.Xpf.Core.ServerMode
{
    /// <summary>
    /// Rows of a WCF data service query. Unlike DevExpress, which pages the rows in on a
    /// background thread, the whole query runs when <c>Data</c> is read; each row comes
    /// wrapped in a <see cref="ReadonlyThreadSafeProxyForObjectFromAnotherThread"/> as DevExpress hands them out.
    /// </summary>
    public class WcfInstantFeedbackDataSource : ListSourceDataSourceBase
    {
        public DataServiceContext DataServiceContext { get; set; }

        public DataServiceQuery Query { get; set; }

        protected override object GetData()
        {
            if (Query == null)
                return null;

            var rows = new List<ReadonlyThreadSafeProxyForObjectFromAnotherThread>();
            foreach (object row in Execute())
                rows.Add(new ReadonlyThreadSafeProxyForObjectFromAnotherThread(row));
            return rows;
        }

        // Runs the query's URI on DataServiceContext (Execute<TElement>(Uri), with TElement the
        // query's element type); without a context, the query runs on the context that made it.
        private IEnumerable Execute()
        {
            if (DataServiceContext == null)
                return Query;

            MethodInfo execute = typeof(DataServiceContext)
                .GetMethod("Execute", new[] { typeof(Uri) })
                .MakeGenericMethod(Query.ElementType);
            try
            {
                return (IEnumerable)execute.Invoke(DataServiceContext, new object[] { Query.RequestUri });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
