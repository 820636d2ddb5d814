/*
 * Holds one cache entry: a business item, the Criteria it was found by, and an optional parent
 * item. JSON deserialization goes through the private parameterless constructor and fills the
 * properties afterwards. The three-argument constructor chains to the two-argument one, which sets
 * Parent to null before it is overwritten.
 */
using System;
using Newtonsoft.Json;

namespace BraviDor.Data.BusinessObjects.Cache
{
    /// <summary>
    /// Default item for DomainCache
    /// </summary>
    [Serializable]
    public class AmDomainItem : IDomainItem
    {
        public IBusinessPlaceholderItem BusinessItem { get; set; }
        public Criteria Criteria { get; set; }

        public IBusinessPlaceholderItem Parent { get; set; }

        /// <summary>
        /// Used by JSON Serializer on WebApiClient side to deserialize AmDomainItem instance
        /// </summary>
        [JsonConstructor]
        private AmDomainItem()
        {
        }

        public AmDomainItem(IBusinessPlaceholderItem businessItem, Criteria criteria)
        {
            BusinessItem = businessItem;
            Criteria = criteria;
            Parent = null;
        }

        public AmDomainItem(IBusinessPlaceholderItem businessItem, Criteria criteria, IBusinessPlaceholderItem parent)
            : this(businessItem, criteria)
        {
            Parent = parent;
        }


        public override string ToString()
        {
            // Throws when BusinessItem is null, as after the private constructor with no value
            // deserialized.
            return BusinessItem.ToString();
        }
    }
}
