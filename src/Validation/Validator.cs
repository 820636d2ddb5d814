using BraviDor.Data.BusinessObjects.Validation.Rules;

namespace BraviDor.Data.BusinessObjects.Validation
{
    /// <summary>
    /// Validates the specified property with the specified validation rule.
    /// </summary>
    public class Validator : IValidator
    {
        public Validator(string propertyName, ValidationRule rule)
        {
            PropertyName = propertyName;
            ValidationRule = rule;
        }

        /// <summary>
        /// May be null when an attribute left Rule unset; such validators are dropped by
        /// AddValidationRules.
        /// </summary>
        private ValidationRule? ValidationRule { get; set; }

        /// <summary>
        /// Property name ValidationResult.ErrorMessages were assigned to.
        /// </summary>
        public string PropertyName { get; set; }

        public bool ContainsValidationRule()
        {
            return ValidationRule != null;
        }

        /// <summary>
        /// Validation rule result.
        /// </summary>
        public ValidationResult ValidationResult { get; set; }

        /// <summary>
        /// Validates the specified Managed service for the property of this instance.
        /// </summary>
        public virtual void Validate(ISimpleValidatable businessObject)
        {
            // An early return leaves ValidationResult as it was, which is null if the validator
            // has never run.
            if (businessObject == null || ValidationRule == null) return;
            ValidationResult = ValidationRule.Validate(businessObject, PropertyName);
        }
    }
}
