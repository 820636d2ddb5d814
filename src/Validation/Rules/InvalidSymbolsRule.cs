using BraviDor.Data.Exceptions;

namespace BraviDor.Data.BusinessObjects.Validation.Rules
{
    /// <summary>
    /// Represents string can not contain specified symbols validation rule.
    /// </summary>
    public class InvalidSymbolsRule : ValidationRule
    {
        private readonly char[] _invalidSymbolsArray;
        private readonly string _invalidSymbols;

        /// <summary>
        /// Instantiates the InvalidSymbolsRule class.
        /// </summary>
        /// <param name="invalidSymbols">Invalid symbols.</param>
        public InvalidSymbolsRule(string invalidSymbols)
        {
            // The raw string is kept for the error message, and the character array is used for
            // matching.
            _invalidSymbols = invalidSymbols;
            _invalidSymbolsArray = invalidSymbols.ToCharArray();
        }

        /// <summary>
        /// Validates the specified managed object and property.
        /// </summary>
        /// <exception cref="NoNullValueAllowedException" />
        public override ValidationResult Validate(ISimpleValidatable businessObject, string propertyName)
        {
            string propertyValue = Reflection.GetPropertyOfType<string>(businessObject, propertyName);

            // Null throws instead of failing validation, so every decorated property needs a value
            // before IsValid runs.
            if (propertyValue == null)
            {
                throw new NoNullValueAllowedException();
            }

            // True means at least one forbidden character was found, which makes the property
            // invalid.
            bool containsInvalidSymbols = propertyValue.IndexOfAny(_invalidSymbolsArray) > -1;
            var result = new ValidationResult();

            if (containsInvalidSymbols)
            {
                result.AddErrorMessage(string.Format(AmValidationErrorMessage.PropertyHasFollowingInvalidSymbols, propertyName, _invalidSymbols));
            }

            return result;
        }
    }
}
