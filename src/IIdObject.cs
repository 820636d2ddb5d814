/*
 * Base contract for anything identified by a settable Guid.
 */
namespace BraviDor.Data.BusinessObjects
{
    using System;

    public interface IIdObject
    {
        Guid Id { get; set; }
    }
}
