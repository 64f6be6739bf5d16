/*
 * Reads the cancela rows within a date window and returns each as an ExpandoObject holding a fixed
 * set of fields. The connection comes from the class's connectionString and failures are reported
 * through its logs field. Column values are read through the getColum and getColumDate helpers.
 */
using FSevice.Domain.Interfaces;
using FService.Domain.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Returns cancellations whose fecha lies strictly between ini and fin; rows exactly at
        /// either bound are left out. A database error is logged and rethrown, so an empty list
        /// means there were none.
        /// </summary>
        public List<ExpandoObject> getCancela( DateTime ini, DateTime fin)
        {
            List<ExpandoObject> canc = new List<ExpandoObject>();
            using (SqlConnection db = new SqlConnection(connectionString))
            {
                try
                {
                    // The dates go in as typed parameters rather than being written into the SQL
                    // text.
                    SqlCommand sql = new SqlCommand("select * from cancela where fecha > @from and fecha < @to ;", db);
                    sql.Parameters.Add("@from", SqlDbType.DateTime);
                    sql.Parameters["@from"].Value = ini;
                    sql.Parameters.Add("@to", SqlDbType.DateTime);
                    sql.Parameters["@to"].Value = fin;

                    db.Open();
                    SqlDataReader dr = sql.ExecuteReader();
                    
                    // With no rows the loop is skipped and the new, empty list is returned.
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            // Each row gets its own object with the same eleven members, so
                            // callers can read them by these exact names.
                            dynamic can = new ExpandoObject();
                            can.foliocheque = getColum(dr, "foliocheque");
                            can.comanda = getColum(dr, "comanda");
                            can.cantidad = getColum(dr, "cantidad");
                            can.clave = getColum(dr, "clave");
                            can.razon = getColum(dr, "razon");
                            // Only fecha goes through the date helper; every other column uses
                            // getColum.
                            can.fecha = getColumDate(dr, "fecha");
                            can.usuario = getColum(dr, "usuario");
                            can.precio = getColum(dr, "precio");
                            can.idmotivocancela = getColum(dr, "idmotivocancela");
                            can.idturno_cierre = getColum(dr, "idturno_cierre");
                            can.procesado = getColum(dr, "procesado");

                            canc.Add(can);

                        }
                    }
                    // On the exception path the using block still disposes the connection.
                    db.Close();
                    return canc;
                }
                catch (Exception e)
                {
                    logs.Error( "Exception en el repositorio : getCancela() - " + e.Message);
                    // A bare throw keeps the original stack trace for the caller.
                    throw;
                }

            }
        }
    }
}
