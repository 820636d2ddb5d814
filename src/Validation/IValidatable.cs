/*
 * Adds rule registration and per-property validation results to simple validation.
 */
namespace BraviDor.Data.BusinessObjects.Validation
{
    public interface IValidatable : ISimpleValidatable
    {
        void AddValidationRules();
        ValidationResult IsPropertyValid(string propertyName);
    }
}
