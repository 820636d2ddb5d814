namespace BraviDor.Data.BusinessObjects.Validation.Attributes
{
    using System;

    using BraviDor.Data.BusinessObjects.Validation.Rules;

    /// <summary>
    /// A string property is required.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AmStringRequiredAttribute : ValidationAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AmStringRequiredAttribute"/> class.
        /// </summary>
        public AmStringRequiredAttribute()
        {
            // Rule is set on construction, so readers of ValidationAttribute always find one.
            this.Rule = new StringRequiredRule();
        }
    }
}
