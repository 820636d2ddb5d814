namespace BraviDor.Data.BusinessObjects.Validation.Attributes
{
    using System;

    using BraviDor.Data.BusinessObjects.Validation.Rules;

    /// <summary>
    /// Validation Attribute for bravidor properties
    /// </summary>
    public abstract class ValidationAttribute : Attribute
    {
        /// <summary>
        /// Gets the Validation rule.
        /// </summary>
        public ValidationRule Rule { get; protected set; }
    }
}
