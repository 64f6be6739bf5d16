/*
 * Reads inventory movement rows from an OLE DB source and returns each result row as a dynamic
 * ExpandoObject in a list. One method returns raw movements inside a date window, and the other
 * returns per-warehouse cost totals for entries and exits. Each method opens its own connection
 * from connectionString, runs a single command, and copies columns through getColum or
 * getColumDate. When nothing matches, the result is an empty list rather than null.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Dynamic;
using System.Linq;
using FSevice.Domain.Interfaces;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {
        /// <summary>
        /// Lists movements strictly between ini and fin; rows dated exactly on either bound are
        /// excluded. An OLE DB error is rethrown, so callers never take a partial result for a
        /// complete one.
        /// </summary>
        public List<ExpandoObject> getMovsInventario(DateTime ini, DateTime fin)
        {
            List<ExpandoObject> lst = new List<ExpandoObject>();
            try
            {
                using (OleDbConnection connection = new OleDbConnection(connectionString))
                {
                    // OLE DB binds "?" placeholders by position, not by name, so the first
                    // parameter added (ini) becomes the lower bound and the second (fin) the upper
                    // bound. Reordering the two Add calls would swap the bounds.
                    OleDbCommand command = new OleDbCommand("select * from movsinv where fecha > ? and fecha < ? ;", connection);
                    command.Parameters.Add(new OleDbParameter("?", ini));
                    command.Parameters.Add(new OleDbParameter("?", fin));
                    connection.Open();
                    OleDbDataReader reader = command.ExecuteReader();
                    // When no rows match, the loop is skipped and the caller gets the empty list
                    // created above.
                    if(reader.HasRows)
                    {
                        while(reader.Read())
                        {
                            dynamic e = new ExpandoObject();
                            e.fecha = getColumDate(reader, "fecha");
                            e.foliocheque = getColum(reader, "foliocheque");
                            e.movto = getColum(reader, "movto");
                            e.idcompra = getColum(reader, "idcompra");
                            e.traspaso = getColum(reader, "traspaso");
                            e.invfisico = getColum(reader, "invfisico");
                            e.idconcepto = getColum(reader, "idconcepto");
                            // The column name "insumo" differs from the property name idinsumo
                            // that callers read.
                            e.idinsumo = getColum(reader, "insumo");
                            e.costo = getColum(reader, "costo");
                            e.cantidad = getColum(reader, "cantidad");
                            e.idalmacen = getColum(reader, "idalmacen");
                            e.idturno = getColum(reader, "idturno");
                            e.presentaciondestino = getColum(reader, "presentaciondestino");
                            e.idpedido = getColum(reader, "idpedido");
                            e.enviadoacentral = getColum(reader, "enviadoacentral");
                            lst.Add(e);
                        }
                    }
                    
                }
                // The list is complete before the using block ends, so callers can use it after
                // the connection has been disposed.
                return lst;
            }
            catch (OleDbException)
            {
                throw;
            }
        }

        public List<ExpandoObject> getMovsInvetarioKpi()
        {
            List<ExpandoObject> lst = new List<ExpandoObject>();
            try
            {
                using (OleDbConnection connection = new OleDbConnection(connectionString))
                {
                    // This query returns one row per distinct idalmacen. Correlated subqueries sum
                    // costo over all rows of that warehouse whose idconcepto starts with E
                    // (entradas) or S (salidas), and COALESCE turns a missing sum into 0.0. For
                    // example, rows E1 cost 10, S1 cost 4 and X1 cost 3 give entradas 10 and
                    // salidas 4, with X1 counted in neither.
                    OleDbCommand command = new OleDbCommand("SELECT mvi.idalmacen,(SELECT COALESCE(SUM(mi1.costo),0.0) from movsinv mi1 WHERE mvi.idalmacen =mi1.idalmacen AND mi1.idconcepto LIKE 'E%' ) as entradas,(SELECT COALESCE(SUM(mi2.costo),0.0) from movsinv mi2 WHERE mvi.idalmacen =mi2.idalmacen AND mi2.idconcepto LIKE 'S%') as salidas from movsinv mvi group by mvi.idalmacen;", connection);
                    connection.Open();
                    OleDbDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic e = new ExpandoObject();
                            // The property names match the aliases in the query, so renaming an
                            // alias also means changing the name passed here.
                            e.idalmacen = getColum(reader, "idalmacen");
                            e.entradas = getColum(reader, "entradas");
                            e.salidas = getColum(reader, "salidas");
                            
                            lst.Add(e);
                        }
                    }

                }
                return lst;
            }
            catch (Exception)
            {
                throw;
            }

        }
    }
}
