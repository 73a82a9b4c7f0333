using System;

namespace SelroVik.LicenseActivator
{
    /// <summary>
    /// The event args for manual activation request events.
    /// </summary>
    public class ManualActivationRequestEventArgs : EventArgs
    {
        /// <summary>
        /// Set only in the constructor, so the path cannot change after the event is raised.
        /// </summary>
        private string licenseFilePath;

        /// <summary>
        /// Creates a new ManualActivationRequestEventArgs object.
        /// </summary>
        /// <param name="licenseFilePath">The path for the license file.
        /// </param>
        public ManualActivationRequestEventArgs(string licenseFilePath)
        {
            // Rejects null and "" alike, so LicenseFilePath is never null or empty once the object
            // exists; handlers can use it without checking.
            if (string.IsNullOrEmpty(licenseFilePath))
            {
                throw new ArgumentException(
                    "License file path is null or empty.");
            }

            this.licenseFilePath = licenseFilePath;
        }

        /// <summary>
        /// Gets the license file path.
        /// </summary>
        public string LicenseFilePath
        {
            get
            {
                return licenseFilePath;
            }
        }
    }
}
