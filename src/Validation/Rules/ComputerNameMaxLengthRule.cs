using System.Linq;

namespace BraviDor.Data.BusinessObjects.Validation.Rules
{
    /// <summary>
    /// Represents computer name validation rule.
    /// </summary>
    public class ComputerNameMaxLengthRule : StringLengthRule
    {
        /// <summary>
        /// Instantiates the ComputerNameMaxLengthRule class.
        /// </summary>
        /// <param name="maxStringLength">The maximum length of each part of the computer name.</param>
        public ComputerNameMaxLengthRule(int maxStringLength) : base(maxStringLength)
        {
        }

        /// <summary>
        /// Checks each dot-separated label on its own, not the whole string. Example: with a limit
        /// of 15, "pc01.example.local" passes because every label is short.
        /// </summary>
        protected override bool IsStringLengthAllowed(string value)
        {
            var splitValue = value.Split('.');

            return splitValue.Aggregate(true, (current, token) => current && token.Length <= MaxStringLength);
        }
    }
}
