namespace BraviDor.Data.BusinessObjects
{
    /// <summary>
    /// An item of a ConcreteObjectList that the list saves when it is updated.
    /// </summary>
    public interface IConcreteChild
    {
        void Save();
    }
}
