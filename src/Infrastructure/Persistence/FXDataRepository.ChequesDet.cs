/*
 * Reads line-item rows of the cheqdet table that fall inside a time window over OleDb and returns
 * each row as a dynamic object holding a fixed set of its columns. The method opens its own
 * connection from the shared connectionString field, binds the two bounds as parameters and copies
 * the columns row by row through the getColum and getColumDate helpers.
 */
using FSevice.Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Data.OleDb;
using Newtonsoft.Json;


using FSevice.Domain.Entities;
using Newtonsoft.Json.Converters;


namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {

        /// <summary>
        /// Returns line items whose hora falls strictly between ini and fin; rows exactly at either
        /// bound are excluded. Any failure is rethrown rather than returning the rows read so far.
        /// </summary>
        public List<ExpandoObject> getChequesDet(DateTime ini, DateTime fin)
        {
            List<ExpandoObject> items = new List<ExpandoObject>();
            // The using block disposes the connection when the method returns or the exception is
            // rethrown, so both paths close it.
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                try
                {
                   
                        OleDbCommand cmd = new OleDbCommand("select * from cheqdet where hora > ? and hora < ? ;", conn);
                        // OleDb binds the ? placeholders by position and ignores the names, so ini
                        // must be added before fin; if ini is not earlier than fin, no row can
                        // match.
                        cmd.Parameters.Add(new OleDbParameter("?", ini));
                        cmd.Parameters.Add(new OleDbParameter("?", fin));

                    conn.Open();
                    OleDbDataReader reader = cmd.ExecuteReader();
                    // When no row falls in the window, the loop is skipped and the empty list from
                    // the start is returned, never null.
                    if (reader.HasRows)
                    {

                        while (reader.Read())
                        {
                            // A new object for each row keeps every list entry's values separate.
                            dynamic em = new ExpandoObject();

                            em.foliodet = getColum(reader, "foliodet");
                            // hora is the only column read through getColumDate; every other
                            // column goes through getColum.
                            em.hora = getColumDate(reader, "hora");
                            em.movimiento = getColum(reader, "movimiento");
                            em.cantidad = getColum(reader, "cantidad");
                            em.idproducto = getColum(reader, "idproducto");
                            em.descuento = getColum(reader, "descuento");
                            em.precio = getColum(reader, "precio");
                            em.preciosinimpuestos = getColum(reader, "preciosinimpuestos");
                      
                            em.comentario = getColum(reader, "comentario");
                            em.idestacion = getColum(reader, "idestacion");
                            em.usuariodescuento = getColum(reader, "usuariodescuento");
                            em.comentariodescuento = getColum(reader, "comentariodescuento");
                            em.idtipodescuento = getColum(reader, "idtipodescuento");
                            em.idmeseroproducto = getColum(reader, "idmeseroproducto");
                            em.subtotalsrx = getColum(reader, "subtotalsrx");
                            em.totalsrx = getColum(reader, "totalsrx");
                            em.usuariocancelo = getColum(reader, "usuariocancelo");
                            em.usuariodescuento = getColum(reader, "usuariodescuento");
                            em.usuarioapertura = getColum(reader, "usuarioapertura");
                            em.usuariopago = getColum(reader, "usuariopago");

                            items.Add(em);

                        }

                    }
                    // Returning inside the using block still disposes the connection after the
                    // list is handed back.
                    return items;

                }
                catch (Exception)
                {
                    // The exception is rethrown, so an error is never taken for a partial or empty
                    // result.
                    throw;
                }
            }

        }
    }

}
