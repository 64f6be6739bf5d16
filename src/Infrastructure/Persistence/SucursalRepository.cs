/*
 * Reads the branch row and the bearer token from a local SQLite file, opening a new connection for
 * each call. Either method returns null when its table has no row. The branch's connection details
 * are read into a ConnectionEntity, which decides which POS database is queried later.
 */
using System;
using System.Configuration;
using System.IO;
using System.Threading.Tasks;
using FService.Domain.Entities;
using Microsoft.Data.Sqlite;

namespace FService.Infrastructure.Persistence
{
    /// <summary>
    /// Reads the branch and the global properties from the local SQLite database named by the
    /// LocalDatabase setting (schema in LocalDatabase.sql). No row gives null.
    /// </summary>
    public class SucursalRepository
    {
        private string connectionString;

        public SucursalRepository()
        {
            string archivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["LocalDatabase"]);
            // Mode=ReadOnly means this class can never change the local database. The file must
            // already exist, since SQLite does not create it in this mode.
            connectionString = "Data Source=" + archivo + ";Mode=ReadOnly";
        }

        public async Task<SucursalEntity> GetFirstSucursal()
        {
            using (SqliteConnection conexion = new SqliteConnection(connectionString))
            {
                // If several branches are stored, only the one with the lowest id is used. Columns
                // are read by ordinal, so their order here must match the reads below.
                SqliteCommand cmd = new SqliteCommand("select id, configured, connection_type, dir, host, database_name, db_user, db_password from sucursal order by id limit 1;", conexion);
                await conexion.OpenAsync();
                using (SqliteDataReader reader = await cmd.ExecuteReaderAsync())
                {
                    if (!await reader.ReadAsync())
                    {
                        return null;
                    }
                    // Using "as string" turns a database null, or a value that is not text, into
                    // null rather than throwing. GetInt32 on the id has no such guard.
                    return new SucursalEntity
                    {
                        Id = reader.GetInt32(0),
                        Configured = reader[1] as string,
                        Connection = new ConnectionEntity
                        {
                            Type = reader[2] as string,
                            Dir = reader[3] as string,
                            Host = reader[4] as string,
                            DatabaseName = reader[5] as string,
                            User = reader[6] as string,
                            Password = reader[7] as string
                        }
                    };
                }
            }
        }

        public async Task<PropertiesEntity> GetGlobalProperties()
        {
            using (SqliteConnection conexion = new SqliteConnection(connectionString))
            {
                SqliteCommand cmd = new SqliteCommand("select token from properties limit 1;", conexion);
                await conexion.OpenAsync();
                using (SqliteDataReader reader = await cmd.ExecuteReaderAsync())
                {
                    // A row whose token column is null still yields an entity, with a null Token.
                    return await reader.ReadAsync() ? new PropertiesEntity { Token = reader[0] as string } : null;
                }
            }
        }
    }
}
