/*
 * Validatable object that reports overall validity and its broken rules, with a GetBrokenRules
 * overload taking a force flag.
 */
namespace BraviDor.Data.BusinessObjects.Validation
{
    public interface ISimpleValidatable
    {
        IIdObject EnvironmentInfo { get; }
        bool IsValid();
        ValidationRules GetBrokenRules();
        ValidationRules GetBrokenRules(bool force);
    }
}
