/*
 * Object that can supply an IDomainItem holding its placeholder item, criteria and parent.
 */
namespace BraviDor.Data.BusinessObjects
{
    using Cache;

    public interface IDomainItemProvider
    {
        IDomainItem GetDomainItem();
    }
}
