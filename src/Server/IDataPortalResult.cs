/*
 * Internal holder for an untyped result object that can be read or replaced.
 */
namespace BraviDor.Data.BusinessObjects.Server
{
    internal interface IDataPortalResult
    {
        object Result { get; set; }
    }
}
