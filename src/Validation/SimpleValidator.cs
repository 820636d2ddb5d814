/*
 * Validates a property that itself holds a validatable object, reporting at most one message taken
 * from the inner object's broken rules.
 */
using System.Linq;

namespace BraviDor.Data.BusinessObjects.Validation
{
    public class SimpleValidator : IValidator
    {
        public SimpleValidator(string propertyName)
        {
            PropertyName = propertyName;
        }

        /// <summary>
        /// Property name ValidationResult.ErrorMessages were assigned to.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Validation rule result.
        /// </summary>
        public ValidationResult ValidationResult { get; set; }

        /// <summary>
        /// Always false, so the ContainsValidationRule filter that BusinessObject&lt;T&gt; applies
        /// to custom rules drops it.
        /// </summary>
        public bool ContainsValidationRule()
        {
            return false;
        }

        /// <summary>
        /// Validates the specified object.
        /// </summary>
        public void Validate(ISimpleValidatable businessObject)
        {
            // Reset before the early returns, so a null object or a null inner property leaves an
            // empty, valid result instead of stale messages.
            ValidationResult = new ValidationResult();
            if (businessObject == null) return;
            var innerBusinessObject = Reflection.GetPropertyOfType<ISimpleValidatable>(businessObject,
                PropertyName);
            if (innerBusinessObject == null) return;
            var validationRules = innerBusinessObject.GetBrokenRules();

            // Only the first message of the first broken rule is copied, so two broken rules with
            // three messages still yield one.
            if (validationRules.Any())
                ValidationResult.ErrorMessages.Add(
                    validationRules.FirstOrDefault()?.ValidationResult.ErrorMessages.FirstOrDefault());
        }
    }
}
