/*
 * An exception for validation failures, created with or without a message.
 */
using System;

namespace BraviDor.Data.BusinessObjects.Validation
{
    public class ValidationException : Exception
    {
        public ValidationException()
        {
        }

        public ValidationException(string message) : base(message)
        {
        }
    }
}
