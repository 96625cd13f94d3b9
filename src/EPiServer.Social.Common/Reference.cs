using System;

namespace EPiServer.Social.Common
{
    /// <summary>
    /// Refers to an item of the application, such as the target of a workflow item.
    /// </summary>
    public class Reference : Identifier
    {
        private Reference(string id) : base(id) { }

        /// <summary>
        /// Gets a reference to nothing.
        /// </summary>
        public static Reference Empty
        {
            get { return new Reference(string.Empty); }
        }

        /// <summary>
        /// Create a <see cref="Reference"/> from a raw value.
        /// </summary>
        /// <param name="id">The raw value.</param>
        public static Reference Create(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
                throw new ArgumentException("A value that is not null or empty is required to create a Reference.");

            return new Reference(id);
        }

        /// <summary>
        /// Check if a reference is null or empty.
        /// </summary>
        public static bool IsNullOrEmpty(Reference reference)
        {
            return (object)reference == null || string.IsNullOrEmpty(reference.Id);
        }

        /// <summary>
        /// Check if two references hold the same value.
        /// </summary>
        public static bool operator ==(Reference a, Reference b)
        {
            return Equals(a, b);
        }

        /// <summary>
        /// Check if two references hold different values.
        /// </summary>
        public static bool operator !=(Reference a, Reference b)
        {
            return !Equals(a, b);
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
