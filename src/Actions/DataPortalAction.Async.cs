namespace BraviDor.Data.BusinessObjects.Actions
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Data.Threading;

    public abstract partial class DataPortalAction
    {
        /// <summary>
        /// Runs Execute off the caller's thread; a token that is cancelled before the run starts
        /// cancels it. Override this to report progress.
        /// </summary>
        public virtual Task ExecuteAsync(IProgress<ProgressInfo> progress, CancellationToken cancellation)
        {
            return Task.Run(Execute, cancellation);
        }
    }
}
