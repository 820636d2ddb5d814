using BraviDor.Data.BusinessObjects.Validation.Rules;
using System;

namespace BraviDor.Data.BusinessObjects.Validation.Attributes
{

    /// <summary>
    /// [GuidNotEmpty attribute]: a guid cannot be empty.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AmGuidNotEmptyAttribute : ValidationAttribute
    {
        /// <summary>
        /// Applied to BusinessObject.Id, so every business object gets this rule.
        /// </summary>
        public AmGuidNotEmptyAttribute() : base()
        {
            Rule = new GuidNotEmptyRule();
        }
    }
}
