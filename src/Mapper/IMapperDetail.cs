/*
 * Fluent mapping step: To names a target object and returns an IMapperDetail for chaining.
 */
namespace BraviDor.Data.BusinessObjects.Mapper
{
    public interface IMapperDetail
    {
        IMapperDetail To<T>(T targetObj);
    }
}
