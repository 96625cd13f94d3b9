namespace EPiServer.Social.Common
{
    /// <summary>
    /// Base of the strongly typed identifiers: a raw string value, compared by value.
    /// </summary>
    public abstract class Identifier
    {
        /// <summary>
        /// Initializes a new instance of <see cref="Identifier"/>.
        /// </summary>
        /// <param name="id">The raw ID value.</param>
        protected Identifier(string id)
        {
            Id = id;
        }

        /// <summary>
        /// Gets the raw ID value.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Two identifiers are equal when they are of the same type and hold the same raw value.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Identifier;
            return other != null && other.GetType() == GetType() && other.Id == Id;
        }

        /// <summary>
        /// Gets the hash code of the raw value.
        /// </summary>
        public override int GetHashCode()
        {
            return Id == null ? 0 : Id.GetHashCode();
        }

        /// <summary>
        /// Returns the raw ID value.
        /// </summary>
        public override string ToString()
        {
            return Id;
        }
    }
}
