using BraviDor.Data.BusinessObjects.Validation.Rules;
using System;

namespace BraviDor.Data.BusinessObjects.Validation.Attributes
{
    /// <summary>
    /// [ListNotEmpty attribute]: a list cannot be empty.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AmListNotEmptyAttribute : ValidationAttribute
    {
        /// <summary>
        /// A null list throws during validation instead of reporting an error.
        /// </summary>
        public AmListNotEmptyAttribute() : base()
        {
            Rule = new ListNotEmptyRule();
        }
    }
}
