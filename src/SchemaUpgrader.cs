using System;
using System.Data;
using System.Globalization;

internal sealed class SchemaUpgrader
{
	internal static void Migrate(IDbConnection conn, IMigrationSource dbVersions)
	{
		// The version read, the scripts and the version write commit together; an early return or
		// an exception disposes the transaction uncommitted.
		using (IDbTransaction trans = conn.BeginTransaction(IsolationLevel.Serializable))
		{
			int curDatabaseVersion = GetVersion(conn);

			// After a successful run, user_version equals ItemCount, so later opens return here.
			if (curDatabaseVersion >= dbVersions.ItemCount())
			{
				return;
			}

			using (IDbCommand cmd = conn.CreateCommand())
			{
				var cmds = dbVersions.SkipItems(curDatabaseVersion);

				foreach (string sqlCmd in cmds)
				{
					cmd.CommandText = sqlCmd;
					cmd.ExecuteNonQuery();
				}

				// Update the version number.
				UpdateVersion(conn, dbVersions.ItemCount());

				trans.Commit();
			}
		}
	}

	static int GetVersion(IDbConnection conn)
	{
		int curDatabaseVersion = 0;

		try
		{
			using (IDbCommand cmd = conn.CreateCommand())
			{
				cmd.CommandText = "PRAGMA user_version;";
				curDatabaseVersion = Convert.ToInt32(cmd.ExecuteScalar(), CultureInfo.InvariantCulture);
			}
		}
		catch
		{
			// Any failure reading the version counts as version 0, so every step runs.
			curDatabaseVersion = 0;
		}

		return curDatabaseVersion;
	}

	static void UpdateVersion(IDbConnection conn, int version)
	{
		using (IDbCommand cmd = conn.CreateCommand())
		{
			cmd.CommandText = string.Format(CultureInfo.InvariantCulture, "PRAGMA user_version = {0};", version);
			cmd.ExecuteNonQuery();
		}
	}
}
