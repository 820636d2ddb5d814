/*
 * Copies one object graph onto another through reflection, as a fluent pair: From stores the
 * source, and To picks a mapping strategy from the target, copies the source into it and then runs
 * the target's own custom mapping. Map walks the properties and recurses through MapObjects and
 * MapLists for nested objects and list items, so the three fields are shared by the whole call.
 * From must be called before To, or To throws ArgumentNullException. The strategy chosen from the
 * top-level target is reused for every nested object and list item, and it links parents after
 * each object or list is filled.
 */
namespace BraviDor.Data.BusinessObjects.Mapper
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using BraviDor.Data.Mapping;

    /// <summary>
    /// BraviDor Mapper object that maps objects from one to another.
    /// </summary>
    public class MapperDetail :IMapperDetail
    {
        #region Private fields.
        /// <summary>
        /// Set by From and read only by To.
        /// </summary>
        private object _sourceObject;
        private object _targetObject;
        /// <summary>
        /// Chosen once in To and used by every recursive Map, MapObjects and MapLists call made
        /// during that To.
        /// </summary>
        private IMappingStrategy _mappingStrategy;
        #endregion

        /// <summary>
        /// Maps from the specified source object.
        /// </summary>
        /// <typeparam name="T">Type of the source object.</typeparam>
        /// <param name="sourceObj">Source object.</param>
        /// <returns>IMapperDetail interface.</returns>
        public IMapperDetail From<T>(T sourceObj)
        {
            // Only records the source; no mapping happens until To is called.
            _sourceObject = sourceObj;
            return this;
        }

        /// <summary>
        /// Maps to the specified target object.
        /// </summary>
        /// <typeparam name="T">Type of the target object.</typeparam>
        /// <param name="targetObj">Target object.</param>
        /// <returns>IMapperDetail interface.</returns>
        public IMapperDetail To<T>(T targetObj)
        {
            _targetObject = targetObj;
            _mappingStrategy = MappingStrategyFactory.GetMappingStrategy(targetObj);
            // The field is passed by ref because the enum and value-type branches replace the
            // target rather than fill it; a reference-type target is filled in place.
            Map(_sourceObject, ref _targetObject);

            // Runs only on the top-level target, after all properties are copied, so it sees the
            // mapped values; nested objects never get this call.
            if (_targetObject is ICustomMapping targetObject)
            {
                targetObject.DoCustomMapping();
            }
            return this;
        }

        /// <summary>
        /// Maps the objects.
        /// </summary>
        /// <param name="sourceObj">Source object.</param>
        /// <param name="targetObj">Target object.</param>
        private void Map(object sourceObj, ref object targetObj)
        {
            if (sourceObj == null)
            {
                throw new ArgumentNullException(nameof(sourceObj), "When mapping, source object cannot be null.");
            }

            // The source enum value is assigned as is, even when the two enum types differ.
            if (sourceObj.GetType().IsEnum && targetObj.GetType().IsEnum)
            {
                targetObj = sourceObj;
                return;
            }

            // For example, source int 5 and target long 0 give 5L; source int 2 and an enum target
            // give that enum's member with value 2.
            if (sourceObj.GetType().IsValueType && targetObj.GetType().IsValueType)
            {
                // The value is converted to the target's type, which SetValue and a typed list need.
                targetObj = targetObj.GetType().IsEnum ? Enum.ToObject(targetObj.GetType(), sourceObj) : Convert.ChangeType(sourceObj, targetObj.GetType());
                return;
            }

            // A source property is read if it is writable or carries mapping attributes and is not
            // marked ignored; a target property only needs to be writable or carry mapping
            // attributes.
            List<PropertyInfo> sourceProperties = sourceObj.GetType().GetProperties().Where(p => (p.CanWrite || p.ContainsMappingAttributes()) && !p.IsMappingIgnored()).ToList();
            List<PropertyInfo> targetProperties = targetObj.GetType().GetProperties().Where(p => p.CanWrite || p.ContainsMappingAttributes()).ToList();

            foreach (PropertyInfo sourceProperty in sourceProperties)
            {
                //Get target property
                PropertyInfo targetProperty = GetTargetProperty(sourceProperty, targetProperties);

                // Properties marked as pointing to a dependable parent are not copied; a strategy
                // sets them after the owning list is built.
                if (targetProperty == null || targetProperty.IsMappedToDependableParent())
                {
                    continue;
                }

                // Any property type implementing IList<T> takes the list path; all others,
                // including strings, take the single-object path.
                if (sourceProperty.PropertyType.GetInterface(typeof(IList<>).FullName) != null)
                {
                    MapLists(sourceObj, sourceProperty, targetObj, targetProperty);
                    continue;
                }

                MapObjects(sourceObj, sourceProperty, targetObj, targetProperty);
            }

            // Runs once for every object that Map fills, nested ones included, because Map
            // recurses.
            _mappingStrategy.SetParentForObject(sourceObj, targetObj);
        }

        private void MapObjects(object sourceObj, PropertyInfo sourceProperty, object targetObj, PropertyInfo targetProperty)
        {
            object value = sourceProperty.GetValue(sourceObj);
            object valueToMap = null;

            if (value != null)
            {
                ICloneable cloneable = value as ICloneable;

                // Different types get a fresh target instance filled by a recursive Map; the same
                // type shares the value, or a clone when it implements ICloneable.
                if (sourceProperty.PropertyType != targetProperty.PropertyType)
                {
                    Type targetPropertyType = targetProperty.PropertyType;
                    if (targetPropertyType.IsAbstract)
                    {
                        // An abstract target type cannot be created, so a concrete type is looked
                        // up from the source value.
                        targetPropertyType = ResolveAbstractType(sourceObj, sourceProperty);
                    }
                    // A nullable target is mapped through its underlying type, whose instance is not null.
                    valueToMap = Activator.CreateInstance(Nullable.GetUnderlyingType(targetPropertyType) ?? targetPropertyType, true);
                    Map(value, ref valueToMap);
                }
                else
                {
                    valueToMap = cloneable == null ? value : cloneable.Clone();
                }
            }

            // A null source value writes null into the target property.
            targetProperty.SetValue(targetObj, valueToMap);
        }

        private void MapLists(object sourceObj, PropertyInfo sourceProperty, object targetObj, PropertyInfo targetProperty)
        {
            Type listItemType = GetListItemType(targetProperty);
            IList list = (IList)sourceProperty.GetValue(sourceObj);

            // A null source list leaves the target property untouched, unlike MapObjects, which
            // writes null.
            if (list != null)
            {
                // The target property's own list type must be creatable; true also allows a
                // non-public parameterless constructor.
                IList targetList = (IList)Activator.CreateInstance(targetProperty.PropertyType, true);

                foreach (object item in list)
                {
                    // A string has no parameterless constructor; the item itself is kept.
                    object targetItem = listItemType == typeof(string) ? item : Activator.CreateInstance(Nullable.GetUnderlyingType(listItemType) ?? listItemType, true);
                    Map(item, ref targetItem);
                    targetList.Add(targetItem);
                }

                // Called after every item is added, so the strategy sees the complete list.
                _mappingStrategy.SetParentForListItems(targetList, targetObj);
                targetProperty.SetValue(targetObj, targetList);
            }
        }

        private static PropertyInfo GetTargetProperty(PropertyInfo sourceProperty, List<PropertyInfo> targetProperties)
        {
            List<MappingAttribute> mappingAttributes = sourceProperty.GetMappingAttributes();
            MappedToAttribute sourceMappingAttribute = mappingAttributes.OfType<MappedToAttribute>().FirstOrDefault();

            // A MappedTo attribute on the source property overrides name matching; otherwise the
            // first target property with the same name wins.
            if (sourceMappingAttribute != null)
            {
                return targetProperties.FirstOrDefault(p => p.Name == sourceMappingAttribute.PropertyName);
            }

            return targetProperties.FirstOrDefault(p=>p.Name == sourceProperty.Name);
        }

        private static Type ResolveAbstractType(object obj, PropertyInfo property)
        {
            if (!property.PropertyType.IsAbstract)
            {
                return property.PropertyType;
            }

            object targetObj = property.GetValue(obj);
            if (targetObj != null)
            {
                MappedToAttribute mappingAttribute = targetObj.GetType().GetCustomAttributes(true).OfType<MappedToAttribute>().FirstOrDefault();
                if (mappingAttribute != null)
                {
                    // Builds an assembly-qualified name from the attribute's PropertyName on the
                    // value's runtime type; Type.GetType returns null when no such type loads.
                    return Type.GetType(mappingAttribute.PropertyName + ", AMDomain");
                }
            }

            return property.PropertyType;
        }

        /// <summary>
        /// Returns the list item type.
        /// </summary>
        /// <param name="property">Property.</param>
        /// <returns>Type of the list item.</returns>
        private static Type GetListItemType(PropertyInfo property)
        {
            // Takes the first closed IList<> interface; null when the property has none.
            Type listInterface = property.PropertyType.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>));
            if (listInterface != null)
            {
                return listInterface.GetGenericArguments()[0];
            }
            return null;
        }
    }
}
