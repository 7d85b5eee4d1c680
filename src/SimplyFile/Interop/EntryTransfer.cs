namespace SimplyFile.Interop
{
    // A filed message as the add-in's native part hands it over; the dates are FILETIMEs (UTC).
    public struct EntryTransfer
    {
        /// <summary>
        /// FILETIME values in 100-nanosecond units, the form DateTime.ToFileTimeUtc produces.
        /// </summary>
        public long EntryDate;
        public long MessageDate;
        public string EntryType;
        public string SenderName;
        public string SenderEmail;
        public string ToLine;
        public string CcLine;
        public string Subject;
        public string FolderPath;
        public string FolderId;
        public string StoreId;
        public string OrigFolderPath;
        public string OrigFolderId;
        public string MessageId;
    }
}
