/*
 * Copies rows from the tempcancela table whose fecha falls inside a date window into a list of
 * dynamic objects, one object per row. It uses the connectionString and logs members shared with
 * the rest of this partial repository class. Each column is read through the getColum and
 * getColumDate helpers.
 */
using FSevice.Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using FService.Domain.Utils;
using System.Dynamic;
using Newtonsoft.Json;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Reads tempcancela rows whose fecha lies strictly between ini and fin; rows stamped
        /// exactly at either bound are left out. Never returns null: any error is logged and
        /// rethrown.
        /// </summary>
        public List<ExpandoObject> getCancelaTmp(DateTime ini, DateTime fin)
        {
            // Starting with an empty list means an empty window or ini not earlier than fin gives
            // an empty list.
            List<ExpandoObject> consul = new List<ExpandoObject> ();

            // The using block disposes the connection even when the catch rethrows, so the
            // explicit Close runs only on success.
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                try
                {
                    // For example, ini 10:00 and fin 12:00 picks up a row at 11:59 but not one
                    // stamped exactly 10:00 or 12:00.
                    string cadena = "select * from tempcancela where fecha > @from and fecha < @to ;";
                    SqlCommand comm = new SqlCommand(cadena, con);
                    // Both bounds are sent as SQL DateTime parameters, so the dates never become
                    // part of the query text.
                    comm.Parameters.Add("@from", SqlDbType.DateTime);
                    comm.Parameters["@from"].Value = ini;
                    comm.Parameters.Add("@to", SqlDbType.DateTime);
                    comm.Parameters["@to"].Value = fin;

                    con.Open();
                    SqlDataReader data = comm.ExecuteReader();

                    if (data.HasRows)
                    {
                        while (data.Read())
                        {
                            // Each row becomes a fresh ExpandoObject holding eleven named columns.
                            // The query selects every column, but only these eleven are copied,
                            // and fecha alone goes through the date helper.
                            dynamic fila = new ExpandoObject();
                            fila.foliocheque = getColum(data, "foliocheque");
                            fila.comanda = getColum(data, "comanda");
                            fila.cantidad = getColum(data, "cantidad");
                            fila.clave = getColum(data, "clave");
                            fila.razon = getColum(data, "razon");
                            fila.fecha = getColumDate(data, "fecha");
                            fila.usuario = getColum(data, "usuario");
                            fila.precio = getColum(data, "precio");
                            fila.idmotivocancela = getColum(data, "idmotivocancela");
                            fila.idturno_cierre = getColum(data, "idturno_cierre");
                            fila.procesado = getColum(data, "procesado");
                            consul.Add(fila);
                        
                    }
                }
                    con.Close();
                    return consul;
                }
                catch (Exception ex)
                {
                    
                    // The message is logged and the exception rethrown, so the caller can tell a
                    // failed read from a short result.
                    logs.Error("Exception en el repositorio : getCancelaTmp() - " + ex.Message);
                    // A bare throw keeps the original stack trace for the caller.
                    throw;
                }
            }
        }
    }
}
