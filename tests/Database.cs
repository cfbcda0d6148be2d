using System;
using System.IO;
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
        readonly string connectionString;

        protected Database()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sdf");
            connectionString = "Data Source=" + file;
            Execute(File.ReadAllText("lwnmanager.sql"));
            Properties.Settings.Default["lwnmanagerConnectionString"] = connectionString;
        }

        protected object Execute(string sql, params object[] values)
        {
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                SqliteCommand command = connection.CreateCommand();
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
                }
                return command.ExecuteScalar();
            }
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
            Execute("INSERT INTO Schedule VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, 'Mow', '')", number, property, start.Date, completed, invoiced, start, finish);
        }
    }
}
