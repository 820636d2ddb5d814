/*
 * Records where a clone came from: SetCloneDetails takes the source object and
 * SetOriginEnvironment the environment, alongside read-only clone flags.
 */
namespace BraviDor.Data.BusinessObjects.Cloning
{
    public interface ICloneDetails
    {
        bool IsClone { get; }
        IIdObject OriginalObject { get; set; }
        IIdObject OriginEnvironment { get; }
        bool IsForeignClone { get; }
        void SetCloneDetails(IIdObject originalObject);
        void SetOriginEnvironment(IIdObject originEnvironment);
    }
}
