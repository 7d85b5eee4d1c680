/*
 * Opens SQLite connections with fixed settings, optionally migrating the schema first; the caller
 * owns each returned connection.
 */
using System.Data;
using System.Data.SQLite;

internal sealed class SqliteConnectionFactory
{
	internal static IDbConnection OpenSqliteConnection(string dbPath)
	{

		// With sync off, commits do not wait for data to reach the disk; the page size applies
		// only when the file is created.
		SQLiteConnection sqliteConn = new System.Data.SQLite.SQLiteConnection(new System.Data.SQLite.SQLiteConnectionStringBuilder()
		{
			DataSource = dbPath,
			PageSize = 4096,
			DateTimeKind = System.DateTimeKind.Utc,
			ForeignKeys = true,
			SyncMode = System.Data.SQLite.SynchronizationModes.Off,
		}.ConnectionString);

		sqliteConn.Open();

		return sqliteConn;
	}

	internal static IDbConnection OpenMigratedConnection(string dbPath, IMigrationSource dbVersions)
	{
		IDbConnection conn = OpenSqliteConnection(dbPath);
		SchemaUpgrader.Migrate(conn, dbVersions);
		return conn;
	}
}
