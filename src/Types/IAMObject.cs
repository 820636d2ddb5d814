namespace BraviDor.Data.Types
{
    using System;

    /// <summary>
    /// An object of the product identified by Id and shown by Name.
    /// </summary>
    public interface IAMObject
    {
        Guid Id { get; }

        string Name { get; }
    }
}
