/*
 * Adds a named parameter to a command, storing null as DBNull.Value, and returns the index the
 * collection gives it.
 */
using System;
using System.Data;

static class DbCommandExtensions
{
    internal static int AddParameter(this IDbCommand command, string parameterName, object value)
    {
        IDbDataParameter p = command.CreateParameter();
        p.ParameterName = parameterName;
        p.Value = value ?? DBNull.Value;
        return command.Parameters.Add(p);
    }
}
