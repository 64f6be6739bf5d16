/*
 * Reads the rows of the cheqdet table whose hora falls strictly between two times and returns each
 * row as a dynamic object with a fixed set of named fields. The query is parameterized, each row
 * is read in turn, and each field is filled through the class's getColum or getColumDate helpers.
 * Any failure is logged and rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using FSevice.Domain.Interfaces;
using System.Data.SqlClient;
using FService.Domain.Utils;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {

        public List<System.Dynamic.ExpandoObject> getChequesDet(DateTime ini, DateTime fin)
        {
            // Created before the try; a failure partway is rethrown, so it yields an exception, not
            // a partial list.
            List<System.Dynamic.ExpandoObject> resultados = new List<System.Dynamic.ExpandoObject>();
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                // Both bounds are strict, so with ini 10:00 and fin 11:00 a row stamped exactly
                // 10:00 or 11:00 is left out.
                String sql = "select * from cheqdet where hora > @from and hora < @to ;";
                try
                {
                    SqlCommand comand = new SqlCommand(sql, conn);
                    // Dates are bound as typed DateTime parameters rather than joined into the SQL
                    // text.
                    comand.Parameters.Add("@from", System.Data.SqlDbType.DateTime);
                    comand.Parameters["@from"].Value = ini;
                    comand.Parameters.Add("@to", System.Data.SqlDbType.DateTime);
                    comand.Parameters["@to"].Value = fin;
                    // Opening inside the try means connection failures are also logged before they
                    // propagate.
                    conn.Open();
                    SqlDataReader result = comand.ExecuteReader();
                    // With no matching rows the loop is skipped and an empty list, not null, is
                    // returned.
                    if (result.HasRows)
                    {
                        while (result.Read())
                        {
                            dynamic q = new System.Dynamic.ExpandoObject();

                            // Each property is named after the column it is read from, so callers
                            // reach the data by the same column names.
                            q.foliodet = getColum(result, "foliodet");
                            // hora is the only column read through the date helper; all the others
                            // go through getColum.
                            q.hora = getColumDate(result, "hora");
                            q.movimiento = getColum(result, "movimiento");
                            q.cantidad = getColum(result, "cantidad");
                            q.idproducto = getColum(result, "idproducto");
                            q.descuento = getColum(result, "descuento");
                            q.precio = getColum(result, "precio");
                            q.preciosinimpuestos = getColum(result, "preciosinimpuestos");
                            q.comentario = getColum(result, "comentario");
                            q.idestacion = getColum(result, "idestacion");
                            q.usuariodescuento = getColum(result, "usuariodescuento");
                            q.comentariodescuento = getColum(result, "comentariodescuento");
                            q.idtipodescuento = getColum(result, "idtipodescuento");
                            q.idmeseroproducto = getColum(result, "idmeseroproducto");
                            q.subtotalsrx = getColum(result, "subtotalsrx");
                            q.totalsrx = getColum(result, "totalsrx");
                            q.usuariocancelo = getColum(result, "usuariocancelo");
                            q.usuariodescuento = getColum(result, "usuariodescuento");
                            q.usuarioapertura = getColum(result, "usuarioapertura");
                            q.usuariopago = getColum(result, "usuariopago");

                            resultados.Add(q);

                        }

                    }
                    // The using block would dispose the connection anyway; closing here just ends
                    // it before the return.
                    conn.Close();
                    return resultados;
                }
                catch (Exception e)
                {
                    // Only the message is logged, then the exception is rethrown.
                    logs.Error("Exception en el repositorio : getChequesDet() - " + e.Message);
                    // A bare throw keeps the original stack trace for the caller.
                    throw;
                }
            }
        }
    }
}
