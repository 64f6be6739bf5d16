/*
 * Reads the tempcancela rows whose fecha lies strictly between two dates and turns each row into a
 * dynamic object carrying the same eleven column names. It uses the class's connectionString and
 * its getColum and getColumDate helpers.
 */
using FSevice.Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Data.OleDb;
using System.Dynamic;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {
        /// <summary>
        /// Returns one ExpandoObject per row read; any exception is rethrown rather than returning
        /// the rows gathered so far, so an empty list means no rows.
        /// </summary>
        public List<ExpandoObject> getCancelaTmp(DateTime ini, DateTime fin)
        {
            List<ExpandoObject> result = new List<ExpandoObject>();

            using (OleDbConnection con = new OleDbConnection(connectionString))
            {
                try
                {

                    // Both bounds are exclusive, so a row stamped exactly at ini or at fin is left
                    // out.
                    OleDbCommand consulta = new OleDbCommand("select * from tempcancela where fecha > ? and fecha < ? ;", con);
                    // OleDb binds ? placeholders by position, not by name, so ini must be added
                    // before fin.
                    consulta.Parameters.Add(new OleDbParameter("?", ini));
                    consulta.Parameters.Add(new OleDbParameter("?", fin));
                    // The using block disposes the connection whether the method returns or
                    // throws.
                    con.Open();
                    OleDbDataReader dr = consulta.ExecuteReader();

                    // With no matching rows the loop is skipped and the empty list is returned.
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            dynamic cursor = new ExpandoObject();

                            cursor.foliocheque = getColum(dr, "foliocheque");
                            cursor.comanda = getColum(dr, "comanda");
                            cursor.cantidad = getColum(dr, "cantidad");
                            cursor.clave = getColum(dr, "clave");
                            cursor.razon = getColum(dr, "razon");
                            // Only fecha is read through getColumDate; every other column goes
                            // through getColum.
                            cursor.fecha = getColumDate(dr, "fecha");
                            cursor.usuario = getColum(dr, "usuario");
                            cursor.precio = getColum(dr, "precio");
                            cursor.idmotivocancela = getColum(dr, "idmotivocancela");
                            cursor.idturno_cierre = getColum(dr, "idturno_cierre");
                            cursor.procesado = getColum(dr, "procesado");

                            // Each row gets its own new ExpandoObject, so list entries share no
                            // state.
                            result.Add(cursor);
                        }

                    }

                    return result;
                }
                catch (Exception)
                {
                   
                    // Reached after partial reads too; the failure is rethrown and the rows added
                    // are dropped.
                    throw;
                }
            }
        }
    }
}
