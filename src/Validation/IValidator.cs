/*
 * Validator for one named property that validates a business object, holds a ValidationResult and
 * reports whether it contains a rule.
 */
namespace BraviDor.Data.BusinessObjects.Validation
{
    public interface IValidator
    {
        string PropertyName { get; set; }
        ValidationResult ValidationResult { get; set; }

        bool ContainsValidationRule();
        void Validate(ISimpleValidatable businessObject);
    }
}
