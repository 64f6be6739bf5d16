using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using ApiStandIn;
using FSevice.Application.Services;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Npgsql;

// The tests share the API port, the local database and the log.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FService.Tests
{
    /// <summary>
    /// One branch for one test: the API stand-in on ApiUrl's port, a fresh SQLite copy of pos.sql
    /// for a FoxPro branch, and the PostgreSQL stand-in for a SQL Server branch.
    /// </summary>
    public sealed class Branch : IDisposable
    {
        public const string Token = "test-token";
        public const int Id = 7;
        public static readonly DateTime From = new DateTime(2026, 12, 1);
        public static readonly DateTime To = new DateTime(2026, 12, 8);

        private static readonly string Here = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "fservice-test-" + Guid.NewGuid().ToString("N"));
        private readonly ApiServer api;
        private readonly long logStart;

        public Branch()
        {
            Directory.CreateDirectory(folder);
            FoxProDatabase = "Data Source=" + Path.Combine(folder, "pos.db");
            Execute(FoxProDatabase, File.ReadAllText(Path.Combine(Here, "pos.sql")));
            api = new ApiServer(new Uri(Setting("ApiUrl")).Port, Token, Path.Combine(folder, "requests.json"));
            api.Start();
            logStart = File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;
        }

        public string FoxProDatabase { get; }

        private static string LogFile => Path.Combine(Here, "FService.log");

        /// <summary>
        /// What FService logged since this branch was made.
        /// </summary>
        public string Log => File.Exists(LogFile) ? File.ReadAllText(LogFile).Substring((int)logStart) : "";

        public static string Setting(string key) => ConfigurationManager.AppSettings[key];

        /// <summary>
        /// Writes the local database (no branch row when configured is null) and the API's
        /// requests, runs one migration as a timer tick does, and returns the posts by endpoint.
        /// </summary>
        public Dictionary<string, JObject> Migrate(string connectionType, string[] flags, string configured = "true", string token = Token)
        {
            string local = "Data Source=" + Path.Combine(Here, Setting("LocalDatabase"));
            Execute(local, File.ReadAllText(Path.Combine(Here, "LocalDatabase.sql")).Replace("CREATE TABLE", "CREATE TABLE IF NOT EXISTS")
                + "DELETE FROM sucursal; DELETE FROM properties; INSERT INTO properties (token) VALUES ($token);"
                + (configured == null ? "" : "INSERT INTO sucursal VALUES ($id, $configured, $type, $dir, $host, $database, $user, $password);"),
                ("$token", token), ("$id", Id), ("$configured", configured ?? ""), ("$type", connectionType),
                ("$dir", Path.Combine(folder, "pos.db")), ("$host", Setting("PosHost")), ("$database", Setting("PosDatabase")),
                ("$user", Setting("PosUser")), ("$password", Setting("PosPassword")));
            File.WriteAllText(Path.Combine(folder, "requests.json"), JsonConvert.SerializeObject(new
            {
                solicitudes = flags.ToDictionary(flag => flag, flag => 1),
                dates = new { from = new DateTimeOffset(From).ToUnixTimeSeconds(), to = new DateTimeOffset(To).ToUnixTimeSeconds() }
            }));
            int before = api.Posts.Count;
            try
            {
                new GetRequestService().MigrateData().Wait();
            }
            catch (AggregateException)
            {
                // A tick drops a failed migration; what was posted before the failure stays.
            }
            return api.Posts.Skip(before).ToDictionary(post => post.Key, post => JObject.Parse(post.Value));
        }

        public static void Execute(string connectionString, string sql, params (string name, object value)[] parameters)
        {
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                SqliteCommand command = new SqliteCommand(sql, connection);
                foreach (var (name, value) in parameters)
                {
                    command.Parameters.AddWithValue(name, value);
                }
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs SQL on the PostgreSQL stand-in of the SQL Server branch.
        /// </summary>
        public static void ExecutePos(string sql)
        {
            string[] host = Setting("PosHost").Split(',');
            using (NpgsqlConnection connection = new NpgsqlConnection($"Host={host[0]};Port={host[1]};Database={Setting("PosDatabase")};Username={Setting("PosUser")};Password={Setting("PosPassword")}"))
            {
                connection.Open();
                new NpgsqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The field of each row posted under label.
        /// </summary>
        public static string[] Values(JObject post, string label, string field) => post[label].Select(row => (string)row[field]).ToArray();

        public void Dispose()
        {
            api.Dispose();
            Directory.Delete(folder, true);
        }
    }
}
