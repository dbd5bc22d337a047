namespace LorbeZo.EInvoicing.Sending
{
    /// <summary>
    /// Represent the file metadata
    /// </summary>
    public class FileMetadata
    {
        /// <summary>
        ///  Gets or sets the name of the file
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the hub name of the file
        /// </summary>
        public string HubName { get; set; }

        /// <summary>
        /// Gets or sets the hash of the file
        /// </summary>
        public string Hash { get; set; }

        /// <summary>
        /// Gets or sets the size of the file
        /// </summary>
        public long Size { get; set; }
    }
}
