namespace Landador.RegistrationCodeManager.Service.DataModel
{
    /// <summary>
    /// Holds the fields parsed back from a registration code. When filled by
    /// DecryptRegistrationCode, GeneratedRegistrationCode holds the decoded text rather than the
    /// Base64 code.
    /// </summary>
    public class RegistrationCode
    {
        #region Properties

        /// <summary>
        /// Gets or sets registered computer number, 
        /// which is a MAC address of the primary networking adapter.
        /// </summary>
        public string ComputerNumber { get; set; }

        /// <summary>
        /// Gets or sets device serial number.
        /// </summary>
        public string DeviceNumber { get; set; }

        /// <summary>
        /// Gets or sets registration code.
        /// </summary>
        public string GeneratedRegistrationCode { get; set; }

        /// <summary>
        /// Gets or sets count of authorised events
        /// </summary>
        public int AuthorisedUsageCount { get; set; }
        
        #endregion Properties
    }
}
