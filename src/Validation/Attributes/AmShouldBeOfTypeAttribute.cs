namespace BraviDor.Data.BusinessObjects.Validation.Attributes
{
    using System;


    using BraviDor.Data.BusinessObjects.Validation.Rules;

    /// <summary>
    /// A value should be of type
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AmShouldBeOfTypeAttribute : ValidationAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AmShouldBeOfTypeAttribute" /> class.
        /// </summary>
        /// <param name="validTypePropertyName">Name of the valid type property.</param>
        public AmShouldBeOfTypeAttribute(string validTypePropertyName)
        {
            // Each constructor sets Rule, so an instance never has a null rule; this form takes a
            // property name for SameTypeRule.
            Rule = new SameTypeRule(validTypePropertyName);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AmShouldBeOfTypeAttribute" /> class.
        /// </summary>
        /// <param name="validType">Type of the valid.</param>
        public AmShouldBeOfTypeAttribute(Type validType)
        {
            // This form fixes the expected type at compile time.
            Rule = new SameTypeRule(validType);
        }
    }
}
