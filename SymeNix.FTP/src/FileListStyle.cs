namespace SymeNix.FTP
{
    /// <summary>
    /// Listing format detected by ParseListDirectory; Unknown makes it return no entries.
    /// </summary>
    public enum FileListStyle
    {
        /// <summary>
        /// Formato tipo UNIX
        /// </summary>
        UnixStyle,
        /// <summary>
        /// Formato tipo Windows
        /// </summary>
        WindowsStyle,
        /// <summary>
        /// Formato desconocido
        /// </summary>
        Unknown
    }
}  //end of namespace SymeNix.FTP
