/*
 * Reads rows of tempcheqdet whose hora falls strictly between two times and returns each as a
 * dynamic ExpandoObject carrying a fixed set of named columns. The method opens its own connection
 * from the class's connectionString field and binds both bounds as DateTime parameters. It copies
 * each listed column through getColum, or getColumDate for hora. Any failure is logged through the
 * shared logs member and rethrown.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;

using FService.Domain.Utils;
using System.Data;
using System.Dynamic;
using FSevice.Domain.Interfaces;

namespace FService.Infrastructure.Persistence
{
    /// <summary>
    /// Repositorio de datos de la tabla Cheques y ChequesDet de Comandero
    /// </summary>
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Both bounds are exclusive, so a row whose hora equals ini or fin is left out. A range
        /// with ini at or after fin matches nothing and yields an empty list.
        /// </summary>
        public List<ExpandoObject> getChequesDetTemp(DateTime ini, DateTime fin)
        {
            List<ExpandoObject> rows = new List<ExpandoObject>();

            // The using block disposes the connection on every exit, including when the catch
            // rethrows.
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                try
                {
                    string sql = "select * from tempcheqdet where hora > @from and hora < @to";

                    // Both parameters are typed explicitly as DateTime instead of being inferred
                    // from the assigned values.
                    SqlCommand cmd = new SqlCommand(sql, conn)
                    {
                        Parameters = {
                            { "@from", SqlDbType.DateTime }
                        }
                    };

                    cmd.Parameters["@from"].Value = ini;

                    cmd.Parameters.Add("@to", SqlDbType.DateTime);
                    cmd.Parameters["@to"].Value = fin;

                    conn.Open();

                    SqlDataReader reader = cmd.ExecuteReader();

                    // When nothing matches, the loop is skipped and the empty list, not null, is
                    // returned.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Properties take the column names, so callers read them dynamically,
                            // for example row.precio. Columns returned by select * but not listed
                            // here are not copied.
                            dynamic record = new ExpandoObject();
                            record.foliodet = getColum(reader, "foliodet");
                            // Only hora goes through the date helper; every other column uses
                            // getColum.
                            record.hora = getColumDate(reader, "hora");
                            record.movimiento = getColum(reader, "movimiento");
                            record.cantidad = getColum(reader, "cantidad");
                            record.idproducto = getColum(reader, "idproducto");

                            record.descuento = getColum(reader, "descuento");
                            record.precio = getColum(reader, "precio");
                            record.preciosinimpuestos = getColum(reader, "preciosinimpuestos");

                            record.comentario = getColum(reader, "comentario");
                            record.idestacion = getColum(reader, "idestacion");
                            record.usuariodescuento = getColum(reader, "usuariodescuento");
                            record.comentariodescuento = getColum(reader, "comentariodescuento");

                            record.idtipodescuento = getColum(reader, "idtipodescuento");
                            record.idmeseroproducto = getColum(reader, "idmeseroproducto");
                            record.subtotalsrx = getColum(reader, "subtotalsrx");
                            record.totalsrx = getColum(reader, "totalsrx");

                            record.usuariocancelo = getColum(reader, "usuariocancelo");
                            record.usuariodescuento = getColum(reader, "usuariodescuento");
                            record.usuarioapertura = getColum(reader, "usuarioapertura");
                            record.usuariopago = getColum(reader, "usuariopago");

                            // Each record is added as soon as it is filled; a failure discards the
                            // list.
                            rows.Add(record);
                        }
                    }

                    // The connection is closed before returning, and the using block disposes it
                    // again afterwards.
                    conn.Close();

                    return rows;
                }
                catch (Exception ex)
                {
                    // On any exception the message is logged and the exception rethrown, so callers
                    // never take a partial read for a complete one.
                    this.logs.Error("Exception en el repositorio : getChequesDetTemp() - " + ex.Message);
                    throw;
                }
            }
        }
    }
}
