namespace BraviDor.Data.BusinessObjects
{
    /// <summary>
    /// Object that can be attached to an IParent through a method call.
    /// </summary>
    public interface IChild
    {
        void SetParent(IParent parent);
    }
}
