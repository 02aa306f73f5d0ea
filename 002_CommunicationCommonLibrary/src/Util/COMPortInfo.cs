namespace CommunicationCommonLibrary.Util
{
    /// <summary>
    /// COMPortInfoClass
    /// </summary>
    public class COMPortInfo
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the PNPDEVICE ID.
        /// </summary>
        /// <value>
        /// The PNP DEVICE ID.
        /// </value>
        public string PNPDeviceID { get; set; }
    }
}
