namespace ManagedOffice
{
    using System;

    /// <summary>
    /// Provides the Office version number and the kind of host application.
    /// </summary>
    public static class OfficeVersion
    {
        private static Version _version;
        private static bool _isOutlook;

        /// <summary>
        /// Configures the version number.
        /// </summary>
        /// <param name="version">Specifies the version number.</param>
        /// <param name="isOutlook">Specifies whether the application is Outlook.</param>
        public static void Initialize(string version, bool isOutlook = false)
        {
            _version = Version.Parse(version);
            _isOutlook = isOutlook;
        }

        /// <summary>
        /// Gets the version number.
        /// </summary>
        public static Version Version
        {
            get
            {
                VerifyInitialized();
                return _version;
            }
        }

        /// <summary>
        /// Gets a value indicating whether Office version is 12.0.
        /// </summary>
        public static bool Is2007 => Version.Major == 12;

        /// <summary>
        /// Gets a value indicating whether Office version is 14.0 or newer.
        /// </summary>
        public static bool Is2010OrNewer => Version.Major >= 14;

        /// <summary>
        /// Gets a value indicating whether Office version is 15.0 or newer.
        /// </summary>
        public static bool Is2013OrNewer => Version.Major >= 15;

        /// <summary>
        /// Gets the value indicating whether the application is Outlook.
        /// </summary>
        public static bool IsOutlook
        {
            get
            {
                VerifyInitialized();
                return _isOutlook;
            }
        }

        private static void VerifyInitialized()
        {
            if (_version is null)
            {
                throw new InvalidOperationException("OfficeVersion is not initialized. Call Initialize() before first use.");
            }
        }
    }
}
