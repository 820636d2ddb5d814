/*
 * Lock contract: a settable Locked flag, lock details and lock requests returned as
 * FileLockMessage, a condition check, and removal.
 */
namespace BraviDor.Data.BusinessObjects.Locking
{
    using Data.FileLocking;

    public interface ILock
    {
        bool Locked { get; set; }

        FileLockMessage GetLockDetails();

        FileLockMessage RequestLock();

        void TryLockConditions();
        void RemoveLock();
    }
}
