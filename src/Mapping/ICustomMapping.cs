namespace BraviDor.Data.Mapping
{
    /// <summary>
    /// A mapping target that finishes its own mapping after the mapper has copied its properties.
    /// </summary>
    public interface ICustomMapping
    {
        void DoCustomMapping();
    }
}
