using BraviDor.Data.BusinessObjects.Validation.Rules;
using System;

namespace BraviDor.Data.BusinessObjects.Validation.Attributes
{
    /// <summary>
    /// [Regex attribute]: a string must match the regex.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AmRegexAttribute : ValidationAttribute
    {
        /// <summary>
        /// The pattern is not anchored, so it is matched anywhere in the value.
        /// </summary>
        public AmRegexAttribute(string regex) : base()
        {
            Rule = new RegexRule(regex);
        }
    }
}
