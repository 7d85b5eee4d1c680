/*
 * Holds one history record of a message and its folders, with equality defined over every stored
 * property and hashing on Id alone.
 */
using System;

namespace SimplyFile.History
{
    public class Entry
    {
        public int Id { get; set; }

        public DateTime EntryDate { get; set; }

        /// <summary>
        /// Computed on each read with ToLocalTime, so a Local-kind EntryDate comes back unchanged
        /// and an Unspecified one is treated as UTC.
        /// </summary>
        public DateTime EntryDateLocal
        {
            get { return EntryDate.ToLocalTime(); }
        }

        public DateTime MessageDate { get; set; }

        public string EntryType { get; set; }

        public string SenderName { get; set; }

        public string SenderEmail { get; set; }

        public string ToLine { get; set; }

        public string CcLine { get; set; }

        public string Subject { get; set; }

        public string FolderPath { get; set; }

        public string FolderId { get; set; }

        public string StoreId { get; set; }

        public string OrigFolderPath { get; set; }

        public string OrigFolderId { get; set; }

        public string MessageId { get; set; }

        public int TimeZoneOffset { get; set; }

        public override bool Equals(object obj)
        {
            Entry other = obj as Entry;
            if (other == null)
                return false;
            if (this == obj)
                return true;

            // Every settable property is compared, while EntryDateLocal is skipped because it
            // derives from EntryDate. Strings compare by ordinal value, and DateTime == compares
            // ticks only, ignoring Kind.
            return Id == other.Id
                && EntryDate == other.EntryDate
                && MessageDate == other.MessageDate
                && EntryType == other.EntryType
                && SenderName == other.SenderName
                && SenderEmail == other.SenderEmail
                && ToLine == other.ToLine
                && CcLine == other.CcLine
                && Subject == other.Subject
                && FolderPath == other.FolderPath
                && FolderId == other.FolderId
                && StoreId == other.StoreId
                && OrigFolderPath == other.OrigFolderPath
                && OrigFolderId == other.OrigFolderId
                && MessageId == other.MessageId
                && TimeZoneOffset == other.TimeZoneOffset;
        }

        /// <summary>
        /// Entries that are equal always share an Id, so hashing on Id alone stays consistent with
        /// Equals. Id must not change while the entry serves as a hash key.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }
    }
}
