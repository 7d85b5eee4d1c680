/// <summary>
/// Builds the ordered schema steps that SchemaUpgrader applies by position; because user_version
/// counts how many have run, new steps belong at the end.
/// </summary>
internal static class SchemaVersions
{
	internal static IMigrationSource Create()
	{
		StringList versions = new StringList();
		versions.GetItems().Add(@"PRAGMA user_version;");
		versions.GetItems().Add(@"CREATE TABLE history (
			id INTEGER PRIMARY KEY,
			entry_date DATETIME,
			message_date DATETIME,
			entry_type TEXT,
			sender_name TEXT,
			sender_email TEXT,
			to_line TEXT,
			cc_line TEXT,
			subject TEXT,
			folder_path TEXT,
			folder_id TEXT,
			orig_folder_path TEXT,
			orig_folder_id TEXT,
			store_id TEXT,
			message_id TEXT,
			time_zone_offset INT);");
		return versions;
	}
}
