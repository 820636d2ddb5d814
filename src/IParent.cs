/*
 * Guid-identified parent through which an IChild can be removed or have its edits applied.
 */
namespace BraviDor.Data.BusinessObjects
{
    public interface IParent : IIdObject
    {
        void RemoveChild(IChild child);
        void ApplyEditChild(IChild child);
    }
}
