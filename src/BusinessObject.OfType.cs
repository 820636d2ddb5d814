using System;
using System.Collections.Generic;
using System.Linq;
using BraviDor.Data.BusinessObjects.Validation;
using BraviDor.Data.BusinessObjects.Validation.Attributes;

namespace BraviDor.Data.BusinessObjects
{
    /// <summary>
    /// This is the base class from which most business objects will be derived.
    /// </summary>
    /// <typeparam name="T">Specific Business Object type.</typeparam>
    [Serializable()]
    public abstract class BusinessObject<T> : BusinessObject, IValidatable, ICriteriaContainer, IEnvironmentInfo where T : BusinessObject<T>
    {

        /// <summary>
        /// Name property
        /// </summary>
        [AmStringRequired]
        public virtual String Name { get; set; }

        /// <summary>
        /// May be null; GetCriteria falls back to Guid.Empty, but GetDomainItem dereferences it
        /// without a check.
        /// </summary>
        public virtual IIdObject EnvironmentInfo { get; set; }

        /// <summary>
        /// Replaces any existing environment info with a bare IdObject that holds only the id.
        /// </summary>
        public virtual void SetEnvironmentId(Guid environmentId) {
            EnvironmentInfo = new IdObject(environmentId);
        }

        /// <summary>
        /// Keep break rules.
        /// </summary>
        [NonSerialized()] private ValidationRules? _validationRules;




        #region Validation
        /// <summary>
        /// Default constructor for BusinessObject. It adds the validation rules.
        /// </summary>
        protected BusinessObject()
        {

            ((IValidatable)this).AddValidationRules();

        }

        /// <summary>
        /// Gives the Id as a string, so Criteria and ToString both hold the Guid text; override
        /// this to identify the object by something else.
        /// </summary>
        protected virtual object GetIdValue()
        {
            return Id.ToString();
        }

        #endregion





        
        #region Managed object criteria
        /// <summary>
        /// Returns a managed object criteria for this object.
        /// </summary>
        /// <returns></returns>
        public virtual Criteria GetCriteria()
        {
            // With no environment the criteria gets Guid.Empty's text, so lookups cannot tell "no
            // environment" from an empty id.
            return new Criteria(typeof (T), GetIdValue().ToString(), EnvironmentInfo?.Id.ToString()??Guid.Empty.ToString());
        }

        #endregion

        #region ToString

        /// <summary>
        /// Override ToString() method to return the id value instead.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // GetIdValue is virtual and may return null in an override; in that case the default
            // type-name ToString is used.
            object? idValue = GetIdValue();
            return idValue != null ? idValue.ToString() : base.ToString();

        }
        #endregion

        #region Cloning
        /// <summary>
        /// Clones the Managed object.
        /// </summary>
        /// <returns></returns>
        public virtual T Clone()
        {
            // The clone comes from ObjectCloner, and the NonSerialized _validationRules field is
            // null on it, so the rules have to be rebuilt.
            var clone = (T)GetClone();
            ((IValidatable) clone).AddValidationRules();
            return clone;
        }
        #endregion

        #region Validation Rules
        /// <summary>
        /// Attribute rules come first, then custom rules. Custom validators that hold no rule are
        /// dropped, which removes SimpleValidator instances here because ContainsValidationRule
        /// returns false for them.
        /// </summary>
        void IValidatable.AddValidationRules()
        {
            _validationRules = ValidationRulesFactory.GetValidationRules(this);


            _validationRules.AddRange(GetCustomRules().Where(r=>r.ContainsValidationRule()));
        }
    

    /// <summary>
    /// Override this to add rules beyond the property attributes; the base returns an empty list.
    /// </summary>
    protected virtual List<IValidator> GetCustomRules()
    {
        return new List<IValidator>();
    }


    /// <summary>
    /// Checks if the object is valid by executing all rules.
    /// </summary>
    /// <returns>true if object is valid</returns>
    /// <remarks>Do not override. To add rules, override GetCustomRules()</remarks>
    public bool IsValid()
    {
        // Every validator runs before the result is read, so each one's ValidationResult is fresh
        // for GetBrokenRules.
        foreach (var validator in _validationRules!)
        {
            validator.Validate(this);
        }

        // Valid only when no validator holds an error message. A validator that never ran still
        // holds the result from its last run.
        return !_validationRules!.Where(vr => !vr.ValidationResult.IsValid).ToList().Any();
    }


    /// <summary>
    /// For specific property tries to validate it.
    /// </summary>
    /// <param name="propertyName"></param>
    /// <returns></returns>
    public ValidationResult IsPropertyValid(string propertyName)
    {
        // GetProperty returns null for an unknown name, and the call then throws
        // NullReferenceException. This runs the attribute rules directly, without the cached
        // validators.
        List<ValidationAttribute> validationAttributes = Attribute.GetCustomAttributes(GetType().GetProperty(propertyName), true).OfType<ValidationAttribute>().ToList();
        var validationResult = new ValidationResult();
        foreach (var validator in validationAttributes)
        {
            var rule = validator.Rule;

            var vr =rule.Validate(this, propertyName);

            if (!vr.IsValid)
            {
                validationResult.AddErrorMessages(vr.ErrorMessages);
            }
        }
        return validationResult;
    }

    /// <summary>
    /// Gets an object describing all
    /// broken rules for this business object.
    /// </summary>
    public ValidationRules GetBrokenRules()
    {
        return GetBrokenRules(false);
    }
    /// <summary>
    /// Without force, this reports the results of the last IsValid run. A Validator that has never
    /// run has a null ValidationResult and makes the filter throw.
    /// </summary>
    public ValidationRules GetBrokenRules(bool force)
    {
        if (force)
        {
            IsValid();
        }
        var errors = _validationRules.Where(r => !r.ValidationResult.IsValid);
        var result = new ValidationRules();
        result.AddRange(errors);
        return result;

    }
    #endregion


}
}
