/*
 * Builds a ValidationRules list by reflection, adding one Validator for each validation attribute
 * on each public property of the object's runtime type, inherited attributes included.
 */
using System;
using System.Linq;
using BraviDor.Data.BusinessObjects.Validation.Attributes;

namespace BraviDor.Data.BusinessObjects.Validation
{
    public class ValidationRulesFactory
    {

        /// <summary>
        /// Builds rules for specified business object type.
        /// </summary>
        /// <param name="validatable">Managed service to validate.</param>
        public static ValidationRules GetValidationRules<T>(T validatable) where  T:IValidatable
        {
            var result = new ValidationRules();
            // With inherit set to true, IsDefined also finds attributes declared on overridden
            // base properties.
            var properties = validatable.GetType().GetProperties().Where(p => Attribute.IsDefined(p, typeof(ValidationAttribute), true));

            foreach (var property in properties)
            {
                var attributes = Attribute.GetCustomAttributes(property, true).OfType<ValidationAttribute>().ToList();

                foreach (var validationAttribute in attributes)
                {
                    // A property with two attributes, for example required and regex, yields two
                    // validators with the same property name.
                    result.Add(property.Name, validationAttribute.Rule);
                }
            }
            return result;
        }
    }
}
