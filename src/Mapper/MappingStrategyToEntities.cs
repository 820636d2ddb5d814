namespace BraviDor.Data.BusinessObjects.Mapper
{
    using System.Collections;
    using System.Linq;
    using System.Reflection;

    using BraviDor.Data.Mapping;

    /// <summary>
    /// Maps BraviDor Data Entities models 
    /// </summary>
    internal class MappingStrategyToEntities : IMappingStrategy
    {
        /// <summary>
        /// Sets the parent for list items.
        /// </summary>
        /// <param name="targetList">A list of mapped objects.</param>
        /// <param name="parent">The parent object that contains a list.</param>
        public void SetParentForListItems(IList targetList, object parent)
        {
            // Also guards the index below on an empty list.
            if (targetList.Count == 0)
            {
                return;
            }

            // Only the first item is inspected, so all items are assumed to share its type.
            if (!ObjectContainsParentProperties(targetList[0]))
            {
                return;
            }

            foreach (object childObject in targetList)
            {
                CoerceParentValue(parent, childObject);
            }
        }

        /// <summary>
        /// There is no parent id defined for bravidor entities.
        /// </summary>
        /// <param name="sourceObj">Source object.</param>
        /// <param name="targetObj">Target object.</param>
        public void SetParentForObject(object sourceObj, object targetObj)
        {
            // do nothing.
        }

        private static void CoerceParentValue(object parent, object childObject)
        {
            // The first property marked as a dependable parent receives the parent.
            PropertyInfo parentProperty = GetParentProperty(childObject);

            try
            {
                // A TargetException is ignored and that child keeps its current value; other
                // exceptions, such as a type mismatch, still propagate.
                parentProperty.SetValue(childObject, parent);
            }
            catch (TargetException)
            {
                // do nothing.
            }
        }

        private static PropertyInfo GetParentProperty(object childObject)
        {
            return childObject.GetType().GetProperties().FirstOrDefault(p => p.IsMappedToDependableParent());
        }

        private static bool ObjectContainsParentProperties(object obj)
        {
            return obj.GetType().GetProperties().Where(p => p.IsMappedToDependableParent()).Any();
        }
    }
}
