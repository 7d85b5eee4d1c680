internal static class SettingsBootstrap
{
	internal static IMigrationSource CreateSettings()
	{
		StringList versions = new StringList();
		versions.GetItems().Add(@"PRAGMA user_version;");
		return versions;
	}
}
