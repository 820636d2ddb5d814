/*
 * Object that supplies a Criteria and exposes an ILock.
 */
namespace BraviDor.Data.BusinessObjects.Locking
{
    public interface ILockable : ICriteriaContainer
    {
        ILock Lock { get; }
    }
}
