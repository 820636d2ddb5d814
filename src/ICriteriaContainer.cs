namespace BraviDor.Data.BusinessObjects
{
    /// <summary>
    /// Object that can supply a Criteria instance on request.
    /// </summary>
    public interface ICriteriaContainer
    {
        Criteria GetCriteria();
    }
}
