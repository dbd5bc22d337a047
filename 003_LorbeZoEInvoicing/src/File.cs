namespace LorbeZo.EInvoicing
{
    /// <summary>
    /// Represents a file using his attributes
    /// </summary>
    public class File
    {
        /// <summary>
        /// Gets the name of the file
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the content of the invoice file
        /// </summary>
        public byte[] Content { get; set; }        
    }
}
