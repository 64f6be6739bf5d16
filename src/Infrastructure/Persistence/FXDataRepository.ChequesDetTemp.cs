
/*
 * Reads detail rows from the tempcheqdet table whose hora falls inside a time window, through an
 * OleDb connection built from connectionString, and returns each row as an ExpandoObject. A
 * parameterized query is run, the reader is walked row by row, and each column is copied into a
 * dynamic property of the same name using the getColum and getColumDate helpers.
 */
using FSevice.Domain.Interfaces;

using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics.Eventing.Reader;
using System.Dynamic;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {

        /// <summary>
        /// Reads the tempcheqdet rows whose hora lies strictly between ini and fin.
        /// </summary>
        public List<ExpandoObject> getChequesDetTemp(DateTime ini, DateTime fin)
        {
            // Starts empty, so a window with no matching rows yields an empty list rather than
            // null.
            var cheques = new List<ExpandoObject>();
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                try
                {
                    // Both bounds are exclusive: a row whose hora equals ini or fin exactly is
                    // left out.
                    OleDbCommand command = new OleDbCommand("select * from tempcheqdet where hora > ? and hora < ?", conn);
                    // OleDb binds ? placeholders by position, not name, so ini must be added
                    // before fin to match the SQL order.
                    command.Parameters.Add(new OleDbParameter("?", ini));
                    command.Parameters.Add(new OleDbParameter("?", fin));
                    // The using block disposes the connection, closing it whether the method
                    // returns or throws.
                    conn.Open();
                    OleDbDataReader reader = command.ExecuteReader();
                    // Read would return false at once on an empty result anyway, so this check
                    // only skips the loop early.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic chequeDetTemp = new ExpandoObject();
                            chequeDetTemp.foliodet = getColum(reader, "foliodet");
                            // hora is the only column read through getColumDate; every other
                            // column goes through getColum.
                            chequeDetTemp.hora = getColumDate(reader, "hora");
                            chequeDetTemp.movimiento = getColum(reader, "movimiento");
                            chequeDetTemp.cantidad = getColum(reader, "cantidad");
                            chequeDetTemp.idproducto = getColum(reader, "idproducto");
                            chequeDetTemp.descuento = getColum(reader, "descuento");
                            chequeDetTemp.precio = getColum(reader, "precio");
                            chequeDetTemp.preciosinimpuestos = getColum(reader, "preciosinimpuestos");
                            chequeDetTemp.comentario = getColum(reader, "comentario");
                            chequeDetTemp.idestacion = getColum(reader, "idestacion");
                            chequeDetTemp.usuariodescuento = getColum(reader, "usuariodescuento");
                            chequeDetTemp.comentariodescuento = getColum(reader, "comentariodescuento");
                            chequeDetTemp.idtipodescuento = getColum(reader, "idtipodescuento");
                            chequeDetTemp.idmeseroproducto = getColum(reader, "idmeseroproducto");
                            chequeDetTemp.subtotalsrx = getColum(reader, "subtotalsrx");
                            chequeDetTemp.totalsrx = getColum(reader, "totalsrx");
                            chequeDetTemp.usuariocancelo = getColum(reader, "usuariocancelo");
                            chequeDetTemp.usuariodescuento = getColum(reader, "usuariodescuento");
                            chequeDetTemp.usuarioapertura = getColum(reader, "usuarioapertura");
                            chequeDetTemp.usuariopago = getColum(reader, "usuariopago");
                            cheques.Add(chequeDetTemp);
                        }
                    }
                    // Returning from inside try and using still runs disposal before the caller
                    // gets the list.
                    return cheques;
                }
                catch (Exception)
                {
                    // Any failure while opening or reading is rethrown, so an empty list means no
                    // open items, never an error.
                    throw;
                }
            }

        }
    }
}
