namespace EPiServer.Social.Common
{
    /// <summary>
    /// Pairs an item with the domain/application specific data stored with it.
    /// </summary>
    /// <typeparam name="T">The type of the item.</typeparam>
    /// <typeparam name="TExtension">The type of the extension data.</typeparam>
    public class Composite<T, TExtension>
    {
        /// <summary>
        /// Initializes a new instance of <see cref="Composite{T, TExtension}"/>.
        /// </summary>
        public Composite(T data, TExtension extension)
        {
            Data = data;
            Extension = extension;
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        public T Data { get; private set; }

        /// <summary>
        /// Gets the extension data.
        /// </summary>
        public TExtension Extension { get; private set; }
    }
}
