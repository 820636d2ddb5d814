/*
 * Contract for a runnable portal action, with a blocking Execute and an async variant that takes a
 * progress reporter and a cancellation token.
 */
namespace BraviDor.Data.BusinessObjects.Actions
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Data.Threading;

    public interface IDataPortalAction
    {
        void Execute();
        Task ExecuteAsync(IProgress<ProgressInfo> progress, CancellationToken cancellation);
    }
}
