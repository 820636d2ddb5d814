/*
 * Icon wrapper exposing a System.Drawing image, an emptiness flag and a cloning method.
 */
namespace BraviDor.Data.BusinessObjects
{
    using System.Drawing;

    public interface IAmIcon
    {
        Image Image { get; }

        IAmIcon GetClone();
        bool IsEmpty { get; }
    }
}
