/*
 * Opens connections to the history database: the static constructor fixes its path and creates its
 * folder once, and each OpenConnection opens a fresh, schema-migrated connection that the caller
 * must dispose.
 */
using System.Data;

static class AppDatabase
{
	static readonly IMigrationSource dbVersions;
	static string dbPath;

	static AppDatabase()
	{
		dbVersions = SchemaVersions.Create();
		SetDbPath(AppInfo.GetDataFilePath("history.sfdn", true));
	}

	internal static string GetDatabasePath()
	{
		return dbPath;
	}

	static void SetDbPath(string path)
	{
		dbPath = path;
	}

	internal static IDbConnection OpenConnection()
	{
		return SqliteConnectionFactory.OpenMigratedConnection(GetDatabasePath(), dbVersions);
	}
}
