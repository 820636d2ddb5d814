namespace BraviDor.Data.Threading
{
    /// <summary>
    /// One progress report of a running task or file transfer.
    /// </summary>
    public class ProgressInfo
    {
        /// <summary>
        /// Percentage done, from 0 to 100.
        /// </summary>
        public int Progress { get; set; }

        /// <summary>
        /// Text that describes the current step.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// True on the last report of the task.
        /// </summary>
        public bool Completed { get; set; }
    }
}
