namespace Quanotia.Mobile.Installer.App.Infrastructure
{
    /// <summary>
    /// Class that holds an error attachment
    /// </summary>
    public sealed class ErrorAttachmentLogDto
    {
        /// <summary>
        /// Private constructor to avoid being instantiated directly.
        /// </summary>
        private ErrorAttachmentLogDto() { }
        
        /// <summary>
        /// The attachment file name.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// A String for a Text based attachment. Either Text or Data should be set.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// The attachement Data in Bytes. Either Text or Data should be set.
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// A String describing the type of attachment. 
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// Creates an attachment from a String.
        /// </summary>
        /// <param name="text">The String value to use as an attachment.</param>
        /// <param name="filename">The name of the file.</param>
        /// <returns>An ErrorAttachmentLog containing a String.</returns>
        public static ErrorAttachmentLogDto AttachmentWithText(string text, string filename)
        {
            // Only Text is set here, so ContentType stays null for text attachments.
            return new ErrorAttachmentLogDto { FileName = filename, Text = text };
        }

        /// <summary>
        /// Creates an attachment from Bytes.
        /// </summary>
        /// <param name="data">The data to use as an attachment.</param>
        /// <param name="filename">The name of the file.</param>
        /// <param name="contentType">A description of the type of file.</param>
        /// <returns></returns>
        public static ErrorAttachmentLogDto AttachmentWithBinary(byte[] data, string filename, string contentType)
        {
            // Data is kept by reference, so later changes to the caller's array show up in the
            // attachment.
            return new ErrorAttachmentLogDto { FileName = filename, Data = data, ContentType = contentType };
        }
    }
}
