namespace BraviDor.Data.BusinessObjects.Validation.Rules
{
    /// <summary>
    /// Represents property not null validation rule.
    /// </summary>
    public class RequiredRule : ValidationRule
    {
        /// <summary>
        /// Validates the specified managed object and property.
        /// </summary>
        public override ValidationResult Validate(ISimpleValidatable businessObject, string propertyName)
        {
            // Only null fails, so an empty string or an empty list still passes.
            object propertyValue = Reflection.GetPropertyOfType<object>(businessObject, propertyName);
            var result = new ValidationResult();

            if (propertyValue == null)
            {
                result.AddErrorMessage(string.Format(AmValidationErrorMessage.PropertyCantBeEmpty, propertyName));
            }

            return result;
        }
    }
}
