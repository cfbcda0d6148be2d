/*
 * Gives each test its own database: a temporary file named by a new GUID, built from
 * lwnmanager.sql in the current directory and set as the program's connection string before the
 * test body runs. Helpers insert rows by column position, each through a connection of its own.
 * Because that setting is shared across the process, parallel test runs are switched off.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LawnMower_Manager.Tests
{
    /// <summary>
    /// A fresh database made from src/lwnmanager.sql for each test, with the program's connection
    /// setting pointed at it.
    /// </summary>
    public abstract class Database
    {
        readonly string file;
        readonly string connectionString;

        protected Database()
        {
            file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sdf");
            connectionString = "Data Source=" + file;
            Execute(File.ReadAllText("lwnmanager.sql"));
            Properties.Settings.Default["lwnmanagerConnectionString"] = connectionString;
        }

        protected object Execute(string sql, params object[] values)
        {
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    for (int i = 0; i < values.Length; i++)
                    {
                        // Values bind by position: the first becomes @p0, the second @p1, and so
                        // on. ExecuteScalar gives the first column of the first row, an integer as
                        // long (2L in the tests), or null when the statement returns no rows.
                        command.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
                    }
                    return command.ExecuteScalar();
                }
            }
        }

        [DllImport("libc")]
        static extern int readlink(string path, byte[] buffer, int size);

        /// <summary>
        /// True when no file handle of this process points at the database any more.
        /// </summary>
        protected bool AllConnectionsClosed()
        {
            byte[] target = new byte[4096];
            // Works on Linux only: each entry in /proc/self/fd links to whatever that open handle
            // refers to, and readlink returns the target's length without a terminating zero, or
            // -1 on failure, which the length check skips.
            foreach (string handle in Directory.GetFiles("/proc/self/fd"))
            {
                int length = readlink(handle, target, target.Length);
                if (length > 0 && Encoding.UTF8.GetString(target, 0, length) == file)
                {
                    return false;
                }
            }
            return true;
        }

        protected void Client(int account, string name)
        {
            Execute("INSERT INTO Clients VALUES (@p0, @p1)", account, name);
        }

        protected void Property(int number, int client, string address)
        {
            Execute("INSERT INTO Properties VALUES (@p0, @p1, @p2, 'Springfield', 'IL', 62701, 'Pat', '555-0100', '')", number, client, address);
        }

        protected void Job(int number, int property, DateTime start, DateTime finish, string completed, string invoiced)
        {
            // Values go in table order: number, property, the start's date at midnight, completed,
            // invoiced, start, finish, then fixed text.
            Execute("INSERT INTO Schedule VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, 'Mow', '')", number, property, start.Date, completed, invoiced, start, finish);
        }
    }
}
