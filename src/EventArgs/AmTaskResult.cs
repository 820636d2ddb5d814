namespace BraviDor.Data.EventArgs
{
    /// <summary>
    /// The completion message of a server task: whether it failed, and why.
    /// </summary>
    public interface IAmTaskResult
    {
        bool IsFaulted { get; }

        string ErrorMessage { get; }
    }

    /// <summary>
    /// The completion message of a server task, with the task's result.
    /// </summary>
    /// <typeparam name="TResult">Type of the task's result.</typeparam>
    public class AmTaskResult<TResult> : IAmTaskResult
    {
        /// <summary>
        /// The task's result; default when the task failed.
        /// </summary>
        public TResult Result { get; set; }

        /// <summary>
        /// True when the task ended with an error.
        /// </summary>
        public bool IsFaulted { get; set; }

        /// <summary>
        /// The error of a failed task.
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
