/*
 * Guid-identified business object that also carries a name that can be set.
 */
namespace BraviDor.Data.BusinessObjects
{
    public interface IBusinessObject : IIdObject
    {
        string Name { get; set; }
    }
}
