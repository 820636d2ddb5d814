/*
 * Checks that a property's runtime value has exactly one expected type. That type is given
 * directly, or read from another property of the same object on each call.
 */
using System;
using BraviDor.Data.Exceptions;

namespace BraviDor.Data.BusinessObjects.Validation.Rules
{
    public class SameTypeRule : ValidationRule
    {
        private Type? _validType;
        private readonly string _validTypePropertyName;

        public SameTypeRule(string validTypePropertyName)
        {
            _validTypePropertyName = validTypePropertyName;

        }

        public SameTypeRule(Type validType)
        {
            _validType = validType;
        }

        public override ValidationResult Validate(ISimpleValidatable businessObject, string propertyName)
        {
            // When built with a property name, the expected type is re-read on every call and
            // stored in the field, replacing the previous one.
            if (!string.IsNullOrEmpty(_validTypePropertyName))
            {
                _validType = Reflection.GetPropertyOfType<Type>(businessObject, _validTypePropertyName);
            }

            // A missing expected type or a null value throws instead of producing an error
            // message.
            if (_validType == null)
            {
                throw new NoNullValueAllowedException();
            }

            object propertyValue = Reflection.GetPropertyOfType<object>(businessObject, propertyName);

            if (propertyValue == null)
            {
                throw new NoNullValueAllowedException();
            }

            var result = new ValidationResult();
            Type? propertyType = propertyValue.GetType();

            // Exact type equality: a value whose type is a subclass of the expected type fails.
            if (propertyType != _validType)
            {
                result.AddErrorMessage(string.Format(AmValidationErrorMessage.PropertyHasInvalidType, propertyName,
                                                     propertyType.FullName, _validType));
            }

            return result;
        }
    }
}
