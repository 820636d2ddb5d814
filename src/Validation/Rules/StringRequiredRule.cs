namespace BraviDor.Data.BusinessObjects.Validation.Rules
{
    /// <summary>
    /// Represents string property cannot be empty validation rule.
    /// </summary>
    public class StringRequiredRule : ValidationRule
    {
        /// <summary>
        /// Validates the specified property and managed object.
        /// </summary>
        public override ValidationResult Validate(ISimpleValidatable businessObject, string propertyName)
        {
            string propertyValue = Reflection.GetPropertyOfType<string>(businessObject, propertyName);
            var result = new ValidationResult();

            // Whitespace-only strings pass; only null or "" fail.
            if (string.IsNullOrEmpty(propertyValue))
            {
                result.AddErrorMessage(string.Format(AmValidationErrorMessage.PropertyCantBeEmpty, propertyName));
            }

            return result;
        }
    }
}
