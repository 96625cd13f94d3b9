namespace EPiServer.Social.Common
{
    /// <summary>
    /// One step of a chain of processors: each does its work and hands the result on to its <see cref="Successor"/>.
    /// </summary>
    /// <typeparam name="T">The type of what is processed.</typeparam>
    public abstract class Processor<T>
    {
        private Processor<T> successor;

        /// <summary>
        /// Gets or sets the next step; when none is set, the chain ends there and returns what it is given.
        /// </summary>
        public Processor<T> Successor
        {
            get { return successor ?? EndOfChain.Instance; }
            set { successor = value; }
        }

        /// <summary>
        /// Processes <paramref name="input"/>; by default hands it on to the successor.
        /// </summary>
        public virtual T Process(T input)
        {
            return Successor.Process(input);
        }

        /// <summary>
        /// Processes <paramref name="composite"/>; by default hands it on to the successor.
        /// </summary>
        public virtual Composite<T, TExtension> Process<TExtension>(Composite<T, TExtension> composite) where TExtension : class
        {
            return Successor.Process(composite);
        }

        private sealed class EndOfChain : Processor<T>
        {
            public static readonly EndOfChain Instance = new EndOfChain();

            public override T Process(T input)
            {
                return input;
            }

            public override Composite<T, TExtension> Process<TExtension>(Composite<T, TExtension> composite)
            {
                return composite;
            }
        }
    }
}
