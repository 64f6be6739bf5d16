/*
 * Reads stock movement rows from an OLE DB source and returns them as lists of ExpandoObject. Each
 * method opens its own connection from connectionString and runs one query. It copies the wanted
 * columns of every row into a new dynamic object through getColum or getColumDate, then returns
 * the list once the reader is exhausted. One method filters rows by date, and the other totals
 * costs per idalmacen. Neither keeps state between calls, and query exceptions reach the caller.
 */
using FSevice.Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Dynamic;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {
        /// <summary>
        /// Returns the stock movements dated strictly between ini and fin, one ExpandoObject per
        /// row. If an OleDbException occurs, it is rethrown instead of returning the rows read so
        /// far.
        /// </summary>
        public List<ExpandoObject> getMovsAlmacen(DateTime ini, DateTime fin)
        {
            List<ExpandoObject> list = new List<ExpandoObject>();
            try
            {
                using (OleDbConnection conn = new OleDbConnection(this.connectionString))
                {
                    // OLE DB binds ? markers by position, not by name, so ini must be added before
                    // fin. Swapping the two Add calls would ask for fecha > fin and fecha < ini,
                    // normally an empty range. Rows dated exactly on ini or fin are excluded.
                    OleDbCommand command = new OleDbCommand("select * from movtosalmacen where fecha > ? and fecha < ? ;", conn);
                    command.Parameters.Add(new OleDbParameter("?", ini));
                    command.Parameters.Add(new OleDbParameter("?", fin));
                    conn.Open();
                    OleDbDataReader dr = command.ExecuteReader();
                    // With no rows the loop is skipped and an empty list, not null, is returned.
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            dynamic movimiento = new ExpandoObject();

                            movimiento.fecha = this.getColumDate(dr, "fecha");
                            movimiento.movto = this.getColum(dr, "movto");
                            movimiento.idcompra = this.getColum(dr, "idcompra");
                            movimiento.traspaso = this.getColum(dr, "traspaso");
                            movimiento.invfisico = this.getColum(dr, "invfisico");
                            // insumo is read as idinsumospresentaciones. Code that reads these
                            // objects depends on the member names used here.
                            movimiento.idconcepto = this.getColum(dr, "idconcepto");
                            movimiento.idinsumospresentaciones = this.getColum(dr, "insumo");
                            movimiento.costo = this.getColum(dr, "costo");
                            movimiento.cantidad = this.getColum(dr, "cantidad");
                            movimiento.idalmacen = this.getColum(dr, "idalmacen");
                            movimiento.idpedido = this.getColum(dr, "idpedido");
                            movimiento.enviadoacentral = this.getColum(dr, "enviadoacentral");

                            list.Add(movimiento);
                        }

                    }

                }
                return list;
            }
            catch (OleDbException ex)
            {

                // A failure partway through the read is rethrown, so the caller never takes a
                // partial list for a complete result.
                throw;
            }
        }

        public List<ExpandoObject> getMovsAlmacenKpi()
        {
            List<ExpandoObject> list = new List<ExpandoObject>();
            try
            {
                using (OleDbConnection conn = new OleDbConnection(connectionString))
                {
                    // Gives one row per distinct idalmacen in movtosalmacen. Its entradas sums
                    // costo over that warehouse's rows whose idconcepto starts with E, and salidas
                    // over those starting with S. COALESCE turns a sum over no rows into 0.0. For
                    // example, rows (E1, 10), (E2, 5), (S1, 4) give entradas 15 and salidas 4. A
                    // concept starting with any other letter counts in neither total.
                    OleDbCommand command = new OleDbCommand(
                        "SELECT mvi.idalmacen,(SELECT COALESCE(SUM(mi1.costo),0.0) " +
                            "from movtosalmacen mi1 " +
                            "WHERE mvi.idalmacen =mi1.idalmacen" +
                            " AND mi1.idconcepto LIKE 'E%' " +
                        ") as entradas,(SELECT COALESCE(SUM(mi2.costo),0.0) " +
                            "from movtosalmacen mi2 " +
                            "WHERE mvi.idalmacen =mi2.idalmacen" +
                            " AND mi2.idconcepto LIKE 'S%') " +
                        "as salidas " +
                        "FROM movtosalmacen mvi " +
                        "group by mvi.idalmacen;", conn);


                    conn.Open();
                    OleDbDataReader dr = command.ExecuteReader();
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            dynamic kpi = new ExpandoObject();
                            // The member names match the query's column aliases entradas and
                            // salidas.
                            kpi.idalmacen = this.getColum(dr, "idalmacen");
                            kpi.entradas = this.getColum(dr, "entradas");
                            kpi.salidas = this.getColum(dr, "salidas");
                            list.Add(kpi);
                        }
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                // Catches every exception type here, not only OleDbException, and rethrows it with
                // its original stack trace.
                throw;
            }
        }
    }
}
