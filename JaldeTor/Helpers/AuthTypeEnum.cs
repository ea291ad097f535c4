namespace JaldeTor.Helpers
{
    /// <summary>
    /// The Authentication type.
    /// </summary>
    public enum AuthTypeEnum
    {
        /// <summary>
        /// While using the Basic authentication scheme.
        /// </summary>
        Basic,

        /// <summary>
        /// While using the Bearer authentication scheme.
        /// </summary>
        Bearer
    }
}
