/*
 * Groups a business placeholder item with its Criteria and its parent placeholder item.
 */
namespace BraviDor.Data.BusinessObjects.Cache
{
    public interface IDomainItem
    {
        IBusinessPlaceholderItem BusinessItem { get; set; }
        Criteria Criteria { get; set; }
        IBusinessPlaceholderItem Parent { get; set; }
    }
}
