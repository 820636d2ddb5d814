namespace BraviDor.Data.BusinessObjects.Mapper
{
    /// <summary>
    /// Used to map objects.
    /// Example: ObjectMapper.From(obj1).To(obj2);
    /// </summary>
    public static class ObjectMapper
    {
        /// <summary>
        /// Maps a source object to the target object.
        /// </summary>
        /// <typeparam name="T">Type of the source object.</typeparam>
        /// <param name="sourceObject">Source object.</param>
        /// <returns>IMapperDetail object.</returns>
        public static IMapperDetail From<T>(T sourceObject)
        {
            // A new MapperDetail per call keeps one mapping's source and strategy separate from
            // another; the mapping itself runs only in To.
            MapperDetail mapper = new MapperDetail();
            mapper.From(sourceObject);
            return mapper;
        }
    }
}
