/*
 * Kinds of validation rule requested from IComplexValidationContainer; Default is zero, the value
 * an uninitialized RuleTypes field holds.
 */
namespace BraviDor.Data.BusinessObjects.Validation
{
    public enum RuleTypes
    {
        Default,
        UniqueName,
        UniqueId,
        UniqueEnvironmentPrefix,
        ExistingParent,
        ExistingEventMap,
        VariableValue,
        ActionItemVariables,
        UniqueExistingName
    }
}
