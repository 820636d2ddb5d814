using BraviDor.Data.BusinessObjects.Validation.Rules;
using System;

namespace BraviDor.Data.BusinessObjects.Validation.Attributes
{
    /// <summary>
    /// [NotNull attribute]: a value cannot be null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class AmNotNullAttribute : ValidationAttribute
    {
        /// <summary>
        /// The usage also allows fields, but the rules factory scans properties only.
        /// </summary>
        public AmNotNullAttribute() : base()
        {
            Rule = new RequiredRule();
        }
    }
}
