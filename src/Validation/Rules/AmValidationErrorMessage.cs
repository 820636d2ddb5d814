/*
 * Composite format strings for validation failures, with {0} usually the property name or the
 * offending value for string.Format; the two credential messages take no arguments.
 */
namespace BraviDor.Data.BusinessObjects.Validation.Rules
{
    public static class AmValidationErrorMessage
    {
        public const string PropertyCantBeNull = "Property \"{0}\" cannot be null";
        public const string PropertyCantBeEmpty = "Property \"{0}\" cannot be empty";
        /// <summary>
        /// Takes two arguments, the property name and the symbols, so formatting with "Name" and
        /// "&lt;&gt;" gives: Property "Name" has invalid symbols "&lt;&gt;".
        /// </summary>
        public const string PropertyHasFollowingInvalidSymbols = "Property \"{0}\" has invalid symbols \"{1}\"";
        public const string PropertyHasInvalidSymbols = "Property \"{0}\" has invalid symbols";
        /// <summary>
        /// Needs three arguments in order: the property name, its actual type, then the expected
        /// type.
        /// </summary>
        public const string PropertyHasInvalidType = "Property's \"{0}\" type \"{1}\" is invalid. Should be of type \"{2}\".";
        public const string PropertyStringTooLong = "Property \"{0}\" can not be longer than \"{1}\" characters";
        public const string NonUniqueName = "Name \"{0}\" is already in use.";
        public const string NonUniqueId = "Id \"{0}\" is already in use.";
        public const string NonUniqueEnvironmentPrefix = "Prefix \"{0}\" is already in use.";
        /// <summary>
        /// Here {0} is the parent collection, while CollectionEventMapDoesntExist below takes an
        /// event map Id.
        /// </summary>
        public const string CollectionParentDoesntExist = "Parent collection \"{0}\" doesn't exist in this environment.";
        public const string CollectionEventMapDoesntExist = "Specified event map (Id = \"{0}\") doesn't exist in this environment.";
        public const string FilteredValueTypeMismatch = "The specified filtered variable value type \"{0}\" does not match the original value type \"{1}\".";
        public const string CredentialsAreEmpty = "Credentials cannot be empty";
        public const string CredentialsNameIsInvalid = "Credentials name is invalid";
    }
}
