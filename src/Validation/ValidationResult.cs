/*
 * Collects the error messages of one validation pass. It is valid exactly when the list is empty,
 * so a new instance counts as valid.
 */
using System.Collections.Generic;

namespace BraviDor.Data.BusinessObjects.Validation
{
    public class ValidationResult
    {
        public ValidationResult()
        {
            ErrorMessages = new List<string>();
        }

        public bool IsValid => ErrorMessages.Count == 0;

        public List<string> ErrorMessages
        {
            get; private set;
        }

        public void AddErrorMessage(string errorMessage)
        {
            ErrorMessages.Add(errorMessage);
        }

        /// <summary>
        /// Appends to the messages already present; a null list throws from AddRange.
        /// </summary>
        public void AddErrorMessages(List<string> errorMessages)
        {
            ErrorMessages.AddRange(errorMessages);
        }
    }
}
