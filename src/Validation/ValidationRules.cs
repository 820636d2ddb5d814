using System.Collections.Generic;
using System.Text;
using BraviDor.Data.BusinessObjects.Validation.Rules;

namespace BraviDor.Data.BusinessObjects.Validation
{
    /// <summary>
    /// Represents list of validators as ValidationRules.
    /// </summary>
    public class ValidationRules : List<IValidator>
    {
        /// <summary>
        /// Add new simple validator to the list of validators.
        /// </summary>
        public void Add(string propertyName, ValidationRule rule)
        {
            // Wraps the rule in a Validator that is bound to the property name.
            Add(new Validator(propertyName, rule));
        }

        /// <summary>
        /// Returns the error messages of all validators, one line per validator.
        /// </summary>
        /// <returns>Generated error message.</returns>
        public override string ToString()
        {
            var stringBuilder = new StringBuilder();

            foreach (var validator in this)
            {
                // Throws when any validator has not yet run, because its ValidationResult is still
                // null.
                stringBuilder.AppendLine(string.Join(" ", validator.ValidationResult.ErrorMessages));
            }
            return stringBuilder.ToString();
        }
    }
}
