/*
 * Portal action that also exposes its result as an untyped object.
 */
namespace BraviDor.Data.BusinessObjects.Actions
{
    public interface IDataPortalRequestAction : IDataPortalAction
    {
        object GetResponseObject();
    }
}
