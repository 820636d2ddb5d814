/*
 * Object that holds an IAmIcon that can be read and replaced.
 */
namespace BraviDor.Data.BusinessObjects
{
    public interface IAmIconContainer
    {
        IAmIcon Icon { get; set; }
    }
}
