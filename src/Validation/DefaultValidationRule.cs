using BraviDor.Data.BusinessObjects.Validation.Rules;

namespace BraviDor.Data.BusinessObjects.Validation
{
    /// <summary>
    /// Represents default validation rule.
    /// </summary>
    public class DefaultValidationRule : ValidationRule
    {
        /// <summary>
        /// The message given at construction.
        /// </summary>
        private readonly string _errorMessage;

        /// <summary>
        /// Instantiates the DefaultValidationRule class.
        /// </summary>
        /// <param name="errorMessage">Used to set ValidationResult.ErrorMessages.</param>
        public DefaultValidationRule(string errorMessage)
        {
            _errorMessage = errorMessage;
        }

        /// <summary>
        /// Validates the specified object and property.
        /// </summary>
        public override ValidationResult Validate(ISimpleValidatable businessObject, string propertyName)
        {
            // Always fails: every call returns a result that holds the fixed message, whatever the
            // property value.
            var result = new ValidationResult();
            result.AddErrorMessage(_errorMessage);
            return result;
        }
    }
}
