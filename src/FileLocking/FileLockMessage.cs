namespace BraviDor.Data.FileLocking
{
    using System;

    /// <summary>
    /// Lock details of a lockable object, as returned by ILock.
    /// </summary>
    [Serializable]
    public class FileLockMessage
    {
    }
}
