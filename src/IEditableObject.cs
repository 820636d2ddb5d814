/*
 * Object offering parameterless Save and Delete operations with no return value.
 */
namespace BraviDor.Data.BusinessObjects
{
    public interface IEditableObject
    {
        void Save();
        void Delete();
    }
}
