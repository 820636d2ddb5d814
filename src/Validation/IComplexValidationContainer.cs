/*
 * Supplies a ValidationRule of a chosen RuleTypes kind, either for a type argument or for a
 * collection.
 */
namespace BraviDor.Data.BusinessObjects.Validation
{
    using Rules;

    public interface IComplexValidationContainer
    {
        ValidationRule GetValidationRuleFor<T>(RuleTypes ruleType);
        ValidationRule GetValidationRuleForCollection(RuleTypes ruleType);
    }
}
