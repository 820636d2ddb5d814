using BraviDor.Data.BusinessObjects.Cache;
using Newtonsoft.Json;
using System;
using BraviDor.Data.Types;

namespace BraviDor.Data.BusinessObjects
{
    /// <summary>
    /// This class is for making presentation/placeholder objects that can be registered in cache.
    /// </summary>
    [Serializable]
    public class Placeholder:IBusinessPlaceholderItem
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public IAmIcon Icon { get; set; }

        /// <summary>
        /// Private constructor that Json.NET uses when deserializing; properties are set
        /// afterwards.
        /// </summary>
        [JsonConstructor]
        private Placeholder( )
        {
            
        }

        /// <summary>
        /// Completely new instance.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="icon"></param>
        public  Placeholder(Guid id, string name,IAmIcon icon)
        {
            Id = id;
            Name = name;
            Icon = icon;

        }
        /// <summary>
        /// Icon unlinked placeholder.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        public Placeholder(Guid id, string name):this(id,name,null)
        {
        }

        /// <summary>
        /// The icon is always left null here, even when the source object has one.
        /// </summary>
        public Placeholder(IAMObject amObject)
        {
            Id = amObject.Id;
            Name = amObject.Name;
            Icon = null;
        }

        /// <summary>
        /// Example: the name "Web" with some id gives "Web--" followed by the id.
        /// </summary>
        public override string ToString() => $"{Name}--{Id}";
    }
}
