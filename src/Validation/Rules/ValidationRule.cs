using System.Reflection;

namespace BraviDor.Data.BusinessObjects.Validation.Rules
{
    /// <summary>
    /// Represents base class for validation rules. Handles all reflection unwrapping.
    /// </summary>
    public abstract class ValidationRule
    {
        /// <summary>
        /// Returns validation result for value
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public abstract ValidationResult Validate(ISimpleValidatable businessObject, string propertyName);

        /// <summary>
        /// Reads private instance fields only; a field declared on a base class is not found and
        /// makes the call throw.
        /// </summary>
        protected static T GetFieldOfType<T>(ISimpleValidatable businessObject, string fieldName)
        {
            return (T)businessObject.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(businessObject);
        }
    }
}
