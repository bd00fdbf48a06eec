namespace ManagedOffice
{
    using PRITENOTextObjectModel;

    /// <summary>
    /// Provides static services/properties depending on the environment (Word or Outlook).
    /// </summary>
    public static class OfficeEnvironment
    {
        /// <summary>
        /// Gets the service used to run tasks on the main thread.
        /// </summary>
        public static ITaskRunner MainThreadTaskRunner { get; set; }
    }
}
