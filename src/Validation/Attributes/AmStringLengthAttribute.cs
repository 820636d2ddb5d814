namespace BraviDor.Data.BusinessObjects.Validation.Attributes
{
    using System;

    using BraviDor.Data.BusinessObjects.Validation.Rules;
    
    /// <summary>
    /// Validates string lenght.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AmStringLengthAttribute : ValidationAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AmStringLengthAttribute"/> class.
        /// </summary>
        /// <param name="maxStringLength">Maximum lenght of the string property.</param>
        public AmStringLengthAttribute(int maxStringLength)
        {
            // The length is passed on as given; zero or a negative value is not rejected here.
            Rule = new StringLengthRule(maxStringLength);
        }
    }
}
