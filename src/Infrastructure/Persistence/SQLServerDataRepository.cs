/*
 * Builds a SQL Server connection string from a branch's connection settings when the repository is
 * created. Each query method then opens its own connection and runs a fixed select over one table.
 * It turns every row into an ExpandoObject whose members are named after the columns read,
 * collected in read order into a new list. The connection string and the Log instance are the only
 * state shared between calls, so no call order is needed after construction. On any exception the
 * method's name and the message are logged before rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;
using FService.Domain.Entities;
using FService.Domain.Utils;
using FSevice.Domain.Interfaces;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Set once in the constructor and reused unchanged by every query method, each of which
        /// opens a new connection with it.
        /// </summary>
        private string connectionString;
        private Log logs;

        public SQLServerDataRepository(SucursalEntity sucursal)
        {
            // The four settings are appended in a fixed order with a semicolon after each; for
            // example, host "srv" and database "db" give "Data Source=srv;Initial Catalog=db;User
            // ID=…;Password=…;".
            connectionString = @"Data Source=" + sucursal.Connection.Host + ";" +
                            "Initial Catalog=" + sucursal.Connection.DatabaseName + ";" +
                            "User ID=" + sucursal.Connection.User + ";" +
                            "Password=" + sucursal.Connection.Password + ";";
            logs = new Log();
        }

        /// <summary>
        /// Returns one object per row of almacen with five members, read through getColum by column
        /// name.
        /// </summary>
        public List<ExpandoObject> getAlmacenes()
        {
            List<ExpandoObject> salida = new List<ExpandoObject>();
            try
            {
                using (SqlConnection conexion = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = new SqlCommand("select * from almacen;", conexion);

                    conexion.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    // When the table is empty the loop is skipped and the still-empty list is
                    // returned, not null.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Declaring the item as dynamic lets each assignment below add a
                            // member of that name to the ExpandoObject at run time.
                            dynamic item = new ExpandoObject();
                            item.idalmacen = getColum(reader, "idalmacen");
                            item.nombre = getColum(reader, "nombre");
                            item.ultimofolio = getColum(reader, "ultimofolio");
                            item.idempresa = getColum(reader, "idempresa");
                            item.tipo = getColum(reader, "tipo");
                            salida.Add(item);
                        }
                    }
                    // The using block disposes the connection even when an exception skips this
                    // explicit close.
                    conexion.Close();
                }
                // The list is fully built before the connection is disposed, so callers get the
                // rows without needing an open connection.
                return salida;
            }
            catch (Exception e)
            {
                logs.Error("Exception en el repositorio : getAlmacenes() - " + e.Message);
                // Rethrowing means a failure mid-read yields an error, not the rows read so far, so
                // callers can tell a short result from a failure.
                throw;
            }
        }

        /// <summary>
        /// Same pattern as getAlmacenes over the areas table, giving three members per row.
        /// </summary>
        public List<ExpandoObject> getAreas()
        {
            List<ExpandoObject> salida = new List<ExpandoObject>();
            try
            {
                using (SqlConnection conexion = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = new SqlCommand("select * from areas;", conexion);

                    conexion.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic item = new ExpandoObject();
                            item.idarea = getColum(reader, "idarea");
                            item.nombre = getColum(reader, "nombre");
                            // The member keeps the column's mixed casing, so callers must read it
                            // as WorkspaceId.
                            item.WorkspaceId = getColum(reader, "WorkspaceId");
                            salida.Add(item);
                        }
                    }
                    conexion.Close();
                }
                return salida;
            }
            catch (Exception e)
            {
                logs.Error("Exception en el repositorio : getAreas() - " + e.Message);
                // As in getAlmacenes, a failure is logged and rethrown.
                throw;
            }
        }

        /// <summary>
        /// Same pattern over areasrestaurant, giving four members per row, including WorkspaceId as
        /// in getAreas.
        /// </summary>
        public List<ExpandoObject> getAreasRestaurant()
        {
            List<ExpandoObject> salida = new List<ExpandoObject>();
            try
            {
                using (SqlConnection conexion = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = new SqlCommand("select * from areasrestaurant;", conexion);

                    conexion.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic item = new ExpandoObject();
                            item.idarearestaurant = getColum(reader, "idarearestaurant");
                            item.descripcion = getColum(reader, "descripcion");
                            item.idtiposervicio = getColum(reader, "idtiposervicio");
                            item.WorkspaceId = getColum(reader, "WorkspaceId");
                            salida.Add(item);
                        }
                    }
                    conexion.Close();
                }
                return salida;
            }
            catch (Exception e)
            {
                logs.Error("Exception en el repositorio : getAreasRestaurant() - " + e.Message);
                // As in getAlmacenes, a failure is logged and rethrown.
                throw;
            }
        }
    }
}
