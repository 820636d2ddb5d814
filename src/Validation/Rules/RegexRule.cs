using System.Text.RegularExpressions;
using BraviDor.Data.Exceptions;

namespace BraviDor.Data.BusinessObjects.Validation.Rules
{
    /// <summary>
    /// Represents string contains only regex validation rule.
    /// </summary>
    public class RegexRule : ValidationRule
    {
        private readonly string _regex;

        /// <summary>
        /// Instantiates the RegexRule class.
        /// </summary>
        /// <param name="regex">The reg exp.</param>
        public RegexRule(string regex)
        {
            _regex = regex;
        }

        /// <summary>
        /// Validates the specified managed object and property.
        /// </summary>
        /// <exception cref="NoNullValueAllowedException" />
        public override ValidationResult Validate(ISimpleValidatable businessObject, string propertyName)
        {
            // Null throws instead of failing validation.
            string propertyValue = Reflection.GetPropertyOfType<string>(businessObject, propertyName);

            if (propertyValue == null)
            {
                throw new NoNullValueAllowedException();
            }

            // IsMatch finds a match anywhere in the string unless the pattern is anchored;
            // example: "a" passes for the value "cat".
            bool isMatch = Regex.IsMatch(propertyValue, _regex);
            var result = new ValidationResult();

            if (!isMatch)
            {
                result.AddErrorMessage(string.Format(AmValidationErrorMessage.PropertyHasInvalidSymbols, propertyName));
            }

            return result;
        }
    }
}
