using BraviDor.Data.BusinessObjects.Validation.Rules;
using System;

namespace BraviDor.Data.BusinessObjects.Validation.Attributes
{
    /// <summary>
    /// [InvalidSymbols attribute]: a string cannot have any of the sybmols in the invalidSymbols string.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AmInvalidSymbolsAttribute : ValidationAttribute
    {
        /// <summary>
        /// Each character of the string is forbidden on its own; it is not matched as a sequence.
        /// </summary>
        public AmInvalidSymbolsAttribute(string invalidSymbols) : base()
        {
            Rule = new InvalidSymbolsRule(invalidSymbols);
        }
    }
}
