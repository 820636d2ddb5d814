using System;
using BraviDor.Data.Exceptions;

namespace BraviDor.Data.BusinessObjects.Validation.Rules
{
    /// <summary>
    /// Represents guid can not be empty validation rule.
    /// </summary>
    public class GuidNotEmptyRule : ValidationRule
    {
        /// <summary>
        /// Validates the specified managed object and property.
        /// </summary>
        /// <exception cref="NoNullValueAllowedException" />
        public override ValidationResult Validate(ISimpleValidatable businessObject, string propertyName)
        {
            // Casting a non-Guid property value throws InvalidCastException; a Guid property
            // converts to Guid? and is never null.
            Guid? propertyValue = Reflection.GetPropertyOfType<Guid?>(businessObject, propertyName);

            if (propertyValue == null)
            {
                throw new NoNullValueAllowedException();
            }

            var result = new ValidationResult();

            // Example: Guid.Empty fails, and any other Guid passes.
            if (propertyValue.Value== Guid.Empty)
            {
                result.AddErrorMessage(string.Format(AmValidationErrorMessage.PropertyCantBeEmpty, propertyName));
            }

            return result;
        }
    }
}
