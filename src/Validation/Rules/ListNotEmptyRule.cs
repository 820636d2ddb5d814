using System.Collections;
using BraviDor.Data.Exceptions;

namespace BraviDor.Data.BusinessObjects.Validation.Rules
{
    /// <summary>
    /// Represents list property cannot be empty validation rule.
    /// </summary>
    public class ListNotEmptyRule : ValidationRule
    {
        /// <summary>
        /// Validates the specified business object and property name.
        /// </summary>
        /// <exception cref="NoNullValueAllowedException" />
        public override ValidationResult Validate(ISimpleValidatable businessObject, string propertyName)
        {
            // The property must implement the non-generic IList for the cast to work.
            IList propertyValue = Reflection.GetPropertyOfType<IList>(businessObject, propertyName);

            if (propertyValue == null)
            {
                throw new NoNullValueAllowedException();
            }

            var result = new ValidationResult();

            // A list with items passes regardless of what the items are.
            if (propertyValue.Count == 0)
            {
                result.AddErrorMessage(string.Format(AmValidationErrorMessage.PropertyCantBeEmpty, propertyName));
            }

            return result;
        }
    }
}
