// Stand-in for Microsoft.Data.SqlClient, compiled into the program where the OS is not Windows:
// there is no SQL Server there, and the real client needs Windows' native SNI library. It holds
// only the members that Aktarim.cs calls and hands the work on to Npgsql and PostgreSQL
// (stubs/schema.sql). Before sending, it rewrites only the T-SQL that PostgreSQL does not read.
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace Microsoft.Data.SqlClient
{
    /// <summary>Thrown for each database error, as SQL Server's client does.</summary>
    public sealed class SqlException : Exception
    {
        internal SqlException(Exception inner) : base(inner.Message, inner) { }
    }

    internal static class PostgreSql
    {
        internal static T Run<T>(Func<T> work)
        {
            try
            {
                return work();
            }
            catch (NpgsqlException ex)
            {
                throw new SqlException(ex);
            }
        }

        /// <summary>
        /// WITH (NOLOCK) and SET DATEFORMAT go; [name] becomes "name" in lower case, as PostgreSQL
        /// keeps unquoted names; N'...' loses its N; SELECT TOP n ... becomes SELECT ... LIMIT n.
        /// </summary>
        internal static string Rewrite(string sql)
        {
            const RegexOptions ic = RegexOptions.IgnoreCase;
            sql = Regex.Replace(sql, @"WITH\s*\(\s*NOLOCK\s*\)", "", ic);
            sql = Regex.Replace(sql, @"SET\s+DATEFORMAT\s+\w+", "", ic);
            sql = Regex.Replace(sql, @"\[([^\]]*)\]", m => "\"" + m.Groups[1].Value.ToLowerInvariant() + "\"");
            sql = Regex.Replace(sql, @"\bN'", "'");
            Match top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s+(\d+)\s", ic);
            if (top.Success)
                sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            return sql;
        }
    }

    public class SqlConnection : IDisposable
    {
        internal readonly NpgsqlConnection Npgsql;

        /// <summary>Takes SQL Server's keywords (server, uid, pwd, database) and gives Npgsql its own.</summary>
        public SqlConnection(string connectionString)
        {
            var given = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var npgsql = new NpgsqlConnectionStringBuilder();
            foreach (string key in given.Keys)
            {
                string value = given[key].ToString();
                switch (key.ToLowerInvariant())
                {
                    case "server": case "data source": npgsql.Host = value; break;
                    case "uid": case "user id": npgsql.Username = value; break;
                    case "pwd": case "password": npgsql.Password = value; break;
                    case "database": case "initial catalog": npgsql.Database = value; break;
                }
            }
            Npgsql = new NpgsqlConnection(npgsql.ConnectionString);
        }

        public void Open() => PostgreSql.Run(() => { Npgsql.Open(); return 0; });

        public void Close() => Npgsql.Close();

        public void Dispose() => Npgsql.Dispose();
    }

    public class SqlParameter
    {
        internal readonly NpgsqlParameter Npgsql;

        /// <summary>
        /// Text goes untyped, so the server reads it as the column or value it meets, as SQL
        /// Server converts it; a bool goes as the 0 or 1 of a bit column.
        /// </summary>
        public SqlParameter(string parameterName, object value)
        {
            if (value is bool flag)
                value = flag ? 1 : 0;
            Npgsql = new NpgsqlParameter(parameterName, value);
            if (value is string)
                Npgsql.NpgsqlDbType = NpgsqlDbType.Unknown;
        }
    }

    public class SqlParameterCollection
    {
        private readonly NpgsqlParameterCollection npgsql;

        internal SqlParameterCollection(NpgsqlParameterCollection npgsql) => this.npgsql = npgsql;

        public SqlParameter AddWithValue(string parameterName, object value)
        {
            var parameter = new SqlParameter(parameterName, value);
            npgsql.Add(parameter.Npgsql);
            return parameter;
        }

        public void AddRange(SqlParameter[] values)
        {
            foreach (SqlParameter parameter in values)
                npgsql.Add(parameter.Npgsql);
        }
    }

    public class SqlCommand
    {
        internal readonly NpgsqlCommand Npgsql;

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            Npgsql = new NpgsqlCommand(PostgreSql.Rewrite(cmdText), connection.Npgsql);
            Parameters = new SqlParameterCollection(Npgsql.Parameters);
        }

        public int CommandTimeout
        {
            get => Npgsql.CommandTimeout;
            set => Npgsql.CommandTimeout = value;
        }

        public SqlParameterCollection Parameters { get; }

        public SqlDataReader ExecuteReader() => PostgreSql.Run(() => new SqlDataReader(Npgsql.ExecuteReader()));

        public int ExecuteNonQuery() => PostgreSql.Run(() => Npgsql.ExecuteNonQuery());
    }

    public class SqlDataReader
    {
        private readonly NpgsqlDataReader npgsql;

        internal SqlDataReader(NpgsqlDataReader npgsql) => this.npgsql = npgsql;

        public object this[string name] => npgsql[name];

        public bool Read() => PostgreSql.Run(() => npgsql.Read());

        public void Close() => npgsql.Close();
    }

    public class SqlDataAdapter
    {
        internal readonly NpgsqlDataAdapter Npgsql;

        public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection)
        {
            SelectCommand = new SqlCommand(selectCommandText, selectConnection);
            Npgsql = new NpgsqlDataAdapter(SelectCommand.Npgsql);
        }

        public SqlCommand SelectCommand { get; }

        public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType, string srcTable) =>
            PostgreSql.Run(() => Npgsql.FillSchema(dataSet, schemaType, srcTable));

        public int Fill(DataSet dataSet, string srcTable) => PostgreSql.Run(() => Npgsql.Fill(dataSet, srcTable));

        public int Update(DataSet dataSet, string srcTable) => PostgreSql.Run(() => Npgsql.Update(dataSet, srcTable));
    }

    /// <summary>Gives the adapter the INSERT that Npgsql's builder derives from its SELECT.</summary>
    public sealed class SqlCommandBuilder
    {
        public SqlCommandBuilder(SqlDataAdapter adapter) => new NpgsqlCommandBuilder(adapter.Npgsql);
    }
}
