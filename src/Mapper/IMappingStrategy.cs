/*
 * Internal strategy for assigning a parent to the items of a mapped list or to a mapped target
 * object.
 */
using System.Collections;

namespace BraviDor.Data.BusinessObjects.Mapper
{
    internal interface IMappingStrategy
    {
        void SetParentForListItems(IList targetList, object parent);
        void SetParentForObject(object sourceObj, object targetObj);
    }
}
