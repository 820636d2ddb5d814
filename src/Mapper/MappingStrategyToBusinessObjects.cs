namespace BraviDor.Data.BusinessObjects.Mapper
{
    using System;
    using System.Collections;


    /// <summary>
    /// Maps BraviDor BusinessObjects models 
    /// </summary>
    public class MappingStrategyToBusinessObjects : IMappingStrategy
    {
        /// <summary>
        /// Sets the parent for list items.
        /// </summary>
        /// <param name="targetList">A list of mapped objects.</param>
        /// <param name="targetObj">The parent object that contains a list.</param>
        public void SetParentForListItems(IList targetList, object targetObj)
        {
            var childList = targetList as IChild;
            var parent = targetObj as IParent;

            // The list must implement IChild and the owner IParent; otherwise nothing is set.
            if (childList == null || parent == null)
            {
                return;
            }

            childList.SetParent(parent);
        }

        /// <summary>
        /// Sets parent for the object.
        /// </summary>
        /// <param name="sourceObj">Original object.</param>
        /// <param name="targetObj">Mapped object.</param>
        public void SetParentForObject(object sourceObj, object targetObj)
        {
            // Copies the source's ParentId into the target's OriginId when both properties exist.
            System.Reflection.PropertyInfo parentIdProperty = sourceObj.GetType().GetProperty("ParentId");
            if (parentIdProperty != null)
            {
                // ParentId must hold a Guid; a null value makes this unboxing throw.
                var parentId = (Guid)parentIdProperty.GetValue(sourceObj);

                System.Reflection.PropertyInfo originIdProperty = targetObj.GetType().GetProperty("OriginId");
                if (originIdProperty != null)
                {
                    originIdProperty.SetValue(targetObj, parentId);
                }
            }
        }
    }
}
