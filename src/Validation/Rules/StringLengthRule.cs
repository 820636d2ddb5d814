namespace BraviDor.Data.BusinessObjects.Validation.Rules
{
    using BraviDor.Data.Exceptions;

    /// <summary>
    /// Represents string value can not be longer then MaxStringLength validation rule.
    /// </summary>
    public class StringLengthRule : ValidationRule
    {
        /// <summary>
        /// The limit applies to the whole string here; ComputerNameMaxLengthRule applies it to each
        /// dot-separated part instead.
        /// </summary>
        protected readonly int MaxStringLength;

        /// <summary>
        /// Instantiates the StringLengthRule class.
        /// </summary>
        /// <param name="maxStringLength">The max string lenght.</param>
        public StringLengthRule(int maxStringLength)
        {
            MaxStringLength = maxStringLength;
        }

        /// <summary>
        /// Validates the specified managed object and property.
        /// </summary>
        /// <exception cref="NoNullValueAllowedException" />
        public override ValidationResult Validate(ISimpleValidatable businessObject, string propertyName)
        {
            string propertyValue = Reflection.GetPropertyOfType<string>(businessObject, propertyName);

            // Null throws instead of failing validation.
            if (propertyValue == null)
            {
                throw new NoNullValueAllowedException();
            }

            var result = new ValidationResult();

            if (!IsStringLengthAllowed(propertyValue))
            {
                result.AddErrorMessage(string.Format(AmValidationErrorMessage.PropertyStringTooLong, propertyName, MaxStringLength));
            }

            return result;
        }

        protected virtual bool IsStringLengthAllowed(string value)
        {
            // Example: with a limit of 5, "abcde" passes and "abcdef" fails.
            return value.Length <= MaxStringLength;
        }
    }
}
