/*
 * Object that carries clone details through a settable ICloneDetails property.
 */
namespace BraviDor.Data.BusinessObjects.Cloning
{
    public interface IClonableObject
    {
        ICloneDetails CloneDetails { get; set; }
    }
}
