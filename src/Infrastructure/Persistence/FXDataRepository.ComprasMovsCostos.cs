/*
 * Reads purchase-movement rows for a single purchase, and the whole costs table, over OLE DB,
 * turning each row into an ExpandoObject whose members are filled through getColum. Each method
 * opens its own connection from the shared connectionString field, reads the results forward once
 * and builds a new list. Nothing is kept between calls, so the two methods can be called in any
 * order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Dynamic;
using FSevice.Domain.Entities;
using FSevice.Domain.Interfaces;
using System.Data.SqlClient;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {
        /// <summary>
        /// Returns one dynamic record per comprasmovtos row whose compra column equals id, or an
        /// empty list, not null, when nothing matches.
        /// </summary>
        public List<ExpandoObject> getComprasMovs(int id)
        {
            List<ExpandoObject> lista = new List<ExpandoObject>();
            using (OleDbConnection conexion = new OleDbConnection(connectionString))
            {
                try
                {
                    // OLE DB binds ? placeholders by position, not by name, so the "@compra" name
                    // below has no effect; only the order of added parameters matters.
                    OleDbCommand cmd = new OleDbCommand("select * from comprasmovtos where compra=?;", conexion);
                    cmd.Parameters.AddWithValue("@compra", id);
                    conexion.Open();
                    OleDbDataReader reader = cmd.ExecuteReader();
                    // With no rows, the loop is skipped and the empty list from above is returned.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic documento = new ExpandoObject();
                            // Every record gets the same fifteen members in this order, each set
                            // from the column of the same name.
                            documento.idcompra = getColum(reader, "idcompra");
                            documento.idinsumo= getColum(reader, "idinsumo");
                            documento.cantidad = getColum(reader, "cantidad");
                            documento.costo= getColum(reader, "costo");
                            documento.descuento = getColum(reader, "descuento");
                            documento.impuesto1 = getColum(reader, "impuesto1");
                            documento.impuesto1importe = getColum(reader, "impuesto1importe");
                            documento.impuesto2= getColum(reader, "impuesto2");
                            documento.impuesto2importe = getColum(reader, "impuesto2importe");
                            documento.impuesto3 = getColum(reader, "impuesto3");
                            documento.impuesto3importe = getColum(reader, "impuesto3importe");
                            documento.importesinimpuestos = getColum(reader, "importesinimpuestos");
                            documento.importeconimpuestos = getColum(reader, "importeconimpuestos");
                            documento.idalmacen = getColum(reader, "idalmacen");
                            documento.idordencompra= getColum(reader, "idordencompra");
                            lista.Add(documento);
                        }
                    }
                    return lista;
                }
                catch (Exception)
                {
                    // Any failure, including during Open or midway through reading, is rethrown, so
                    // callers never take a partial result for a complete one.
                    throw;
                }
            }
        }

        /// <summary>
        /// Unlike getComprasMovs, this takes no filter and returns every costos row, each with four
        /// members.
        /// </summary>
        public List<ExpandoObject> getCostos()
        {
            List<ExpandoObject> lista = new List<ExpandoObject>();
            try
            {
                // Here the using sits inside the try, so the connection is disposed before the
                // catch block runs; in getComprasMovs the catch runs while the connection is still
                // open.
                using (OleDbConnection conexion = new OleDbConnection(connectionString))
                {
                    OleDbCommand cmd = new OleDbCommand("select * from costos;", conexion);
                    conexion.Open();
                    OleDbDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic documento = new ExpandoObject();
                            documento.idproducto = getColum(reader, "idproducto");
                            documento.idinsumo = getColum(reader, "idinsumo");
                            documento.cantidad = getColum(reader, "cantidad");
                            documento.idempresa = getColum(reader, "idempresa");
                            lista.Add(documento);
                        }
                    }
                    // Returning from inside the using still disposes the connection before the
                    // list reaches the caller.
                    return lista;
                }
            }
            catch (Exception)
            {
                // The same rule applies here: an exception propagates rather than yielding the rows
                // collected so far.
                throw;
            }
        }
    }
}
