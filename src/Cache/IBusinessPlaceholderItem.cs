namespace BraviDor.Data.BusinessObjects.Cache
{
    /// <summary>
    /// A business item, or a placeholder that stands for one, that can be held by a domain cache
    /// item.
    /// </summary>
    public interface IBusinessPlaceholderItem : IBusinessObject
    {
    }
}
