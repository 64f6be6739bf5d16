/*
 * Reads three whole tables through OLE DB and returns each row as a dynamic object whose
 * properties carry the row's columns by name. Each method opens its own connection from the shared
 * connectionString, runs a fixed select, copies chosen columns through getColum into a new
 * ExpandoObject, and collects the objects in read order. No state passes between the methods, so
 * they can be called in any order.
 */
using FSevice.Domain.Entities;
using FSevice.Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Linq;
using System.Dynamic;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : FSevice.Domain.Interfaces.IDataRepository
    {
        /// <summary>
        /// Returns one object per stockinsumos row with seven properties; a table with no rows
        /// gives an empty list, not null.
        /// </summary>
        public List<ExpandoObject> getStockInsumos()
        {
            var model = new List<ExpandoObject>();
            try
            {
                // The using block closes the connection once reading ends or an exception leaves
                // it, so the list is filled before the connection goes away.
                using (OleDbConnection connection = new OleDbConnection(connectionString))
                {
                    OleDbCommand command = new OleDbCommand("select * from stockinsumos;", connection);
                    OleDbDataReader dr;
                    connection.Open();
                    dr = command.ExecuteReader();

                    // HasRows only skips the loop on an empty result; Read alone would also end at
                    // once, so the list stays empty either way.
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            dynamic item = new ExpandoObject();
                            // Property names copy the column names, so callers reading
                            // item.idinsumo depend on this exact spelling and case.
                            item.idinsumo = getColum(dr, "idinsumo");
                            item.idinsumospresentaciones = getColum(dr, "idinsumospresentaciones");
                            item.idalmacen = getColum(dr, "idalmacen");
                            item.stockminimo = getColum(dr, "stockminimo");
                            item.stockideal = getColum(dr, "stockideal");
                            item.stockmaximo = getColum(dr, "stockmaximo");
                            item.idempresa = getColum(dr, "idempresa");
                            model.Add(item);
                        }
                    }
                }
                return model;
            }
            catch (Exception ex)
            {
                // Any failure, whether opening, running the query or reading a row, lands here and
                // is rethrown, so callers never take a partial list for a complete one.
                throw;
            }
        }

        /// <summary>
        /// Same pattern as getStockInsumos for tipodescuento, keeping four columns per row,
        /// including Visible with its capital letter.
        /// </summary>
        public List<ExpandoObject> getTipoDescuento()
        {
            var model = new List<ExpandoObject>();
            try
            {
                using (OleDbConnection connection = new OleDbConnection(connectionString))
                {
                    OleDbCommand command = new OleDbCommand("select * from tipodescuento;", connection);
                    OleDbDataReader dr;
                    connection.Open();
                    dr = command.ExecuteReader();

                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            dynamic item = new ExpandoObject();
                            item.idtipodescuento = getColum(dr, "idtipodescuento");
                            item.desc_tipodescuento = getColum(dr, "desc_tipodescuento");
                            item.descuento = getColum(dr, "descuento");
                            item.Visible = getColum(dr, "Visible");
                            model.Add(item);
                        }
                    }
                }
                return model;
            }
            catch (Exception ex)
            {
                // The error is rethrown rather than returning the rows read before it.
                throw;
            }
        }

        /// <summary>
        /// Returns only the id and description of each tipogastos row, even if the table holds more
        /// columns, since select * fetches them all but only two are copied.
        /// </summary>
        public List<ExpandoObject> getTipoGastos()
        {
            var model = new List<ExpandoObject>();
            try
            {
                using (OleDbConnection connection = new OleDbConnection(connectionString))
                {
                    OleDbCommand command = new OleDbCommand("select * from tipogastos ;", connection);
                    OleDbDataReader dr;
                    connection.Open();
                    dr = command.ExecuteReader();

                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            dynamic item = new ExpandoObject();
                            item.idtipogasto = getColum(dr, "idtipogasto");
                            item.descripcion = getColum(dr, "descripcion");
                            model.Add(item);
                        }
                    }
                }
                return model;
            }
            catch (Exception ex)
            {
                // A failure here is rethrown rather than returning the rows read so far.
                throw;
            }
        }
    }
}
