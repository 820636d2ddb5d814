/*
 * Holds one Guid as an IIdObject, set at construction and settable afterwards.
 */
using System;

namespace BraviDor.Data.BusinessObjects
{
    [Serializable]
    public class IdObject:IIdObject
    {
        public Guid Id { get; set; }

        public IdObject(Guid id)
        {
            Id = id;
        }
    }
}
