/*
 * Answers both rule lookups, generic or for collections, with null for any rule type, so this
 * container supplies no rules.
 */
namespace BraviDor.Data.BusinessObjects.Validation
{
    public class DefaultValidationContainer : IComplexValidationContainer
    {
        #region IValidationContainer members

        public Rules.ValidationRule GetValidationRuleFor<T>(RuleTypes ruleType)
        {
            return null!;
        }

        public Rules.ValidationRule GetValidationRuleForCollection(RuleTypes ruleType)
        {
            return null!;
        }

        #endregion
    }
}
