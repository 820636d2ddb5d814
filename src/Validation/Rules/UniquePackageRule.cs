/*
 * Validate returns a new result with no messages, so this rule reports every property of every
 * object as valid.
 */
namespace BraviDor.Data.BusinessObjects.Validation.Rules
{
    public class UniquePackageRule : ValidationRule
    {
        public UniquePackageRule(BusinessObject obj)
        {
        }

        public override ValidationResult Validate(ISimpleValidatable obj, string propertyName)
        {
            return new ValidationResult();
        }
    }
}
