namespace BraviDor.Data.BusinessObjects.Validation
{
    /// <summary>
    /// Reflection helpers used by validation.
    /// </summary>
    public static class Reflection
    {
        /// <summary>
        /// Returns value of specified property in the specified object.
        /// </summary>
        /// <param name="businessObject">Object to get property the value from.</param>
        /// <param name="propertyName">Property name.</param>
        /// <returns>Value of specified property in the specified object.</returns>
        public static T GetPropertyOfType<T>(ISimpleValidatable businessObject, string propertyName)
        {
            // Throws NullReferenceException when the property does not exist, and
            // InvalidCastException when its value does not convert to T.
            return (T)businessObject.GetType().GetProperty(propertyName).GetValue(businessObject);
        }

    }
}
