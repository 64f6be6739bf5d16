/*
 * Reads warehouse movement rows from SQL Server and returns them as lists of ExpandoObject, one
 * object per result row. getMovsAlmacen selects raw movements in a date range and copies each
 * column through the getColum and getColumDate helpers. getMovsAlmacenKpi asks the database for
 * per-warehouse cost totals instead. Each call opens its own connection from connectionString,
 * logs any exception through logs and rethrows it.
 */
using FSevice.Domain.Interfaces;
using FService.Domain.Utils;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Dynamic;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Returns each warehouse movement strictly between ini and fin as a dynamic object, one
        /// per row. On error it logs and rethrows.
        /// </summary>
        public List<ExpandoObject> getMovsAlmacen(DateTime ini, DateTime fin)
        {
            // The list is created before the query runs, so a range with no matching rows returns
            // an empty list rather than null.
            List<ExpandoObject> result = new List<ExpandoObject>();
            try
            {
                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    // Both bounds are strict, so a row whose fecha equals ini or fin exactly is
                    // left out; with ini at midnight, a movement stamped at that same midnight is
                    // not returned.
                    SqlCommand cmd = new SqlCommand("select * from movtosalmacen where fecha > @from and fecha < @to ;", conn);
                    // The dates go in as typed DateTime parameters rather than being concatenated
                    // into the SQL text.
                    cmd.Parameters.Add("@from", SqlDbType.DateTime);
                    cmd.Parameters["@from"].Value = ini;
                    cmd.Parameters.Add("@to", SqlDbType.DateTime);
                    cmd.Parameters["@to"].Value = fin;
                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic mov = new ExpandoObject();
                            // Only fecha goes through the date helper; every other column is read
                            // with getColum.
                            mov.fecha = getColumDate(reader, "fecha");
                            mov.movto = getColum(reader, "movto");
                            mov.idcompra = getColum(reader, "idcompra");
                            mov.traspaso = getColum(reader, "traspaso");
                            mov.invfisico = getColum(reader, "invfisico");
                            // insumo becomes idinsumospresentaciones. Callers read the property
                            // names.
                            mov.idconcepto = getColum(reader, "idconcepto");
                            mov.idinsumospresentaciones = getColum(reader, "insumo");
                            mov.costo = getColum(reader, "costo");
                            mov.cantidad = getColum(reader, "cantidad");
                            mov.idalmacen = getColum(reader, "idalmacen");
                            mov.idpedido = getColum(reader, "idpedido");
                            mov.enviadoacentral = getColum(reader, "enviadoacentral");
                            result.Add(mov);
                        }
                    }
                    // The using block disposes the connection on both the normal and the exception
                    // path; this explicit Close only runs when the read succeeds.
                    conn.Close();
                }
                return result;
            }
            catch (Exception e)
            {
                logs.Error("Exception en el repositorio : getMovsAlmacen() - " + e.Message);
                // The failure is rethrown, so callers never take a partial result for a complete
                // one.
                throw;
            }
        }

        /// <summary>
        /// Returns one object per idalmacen in movtosalmacen, with summed costs for that warehouse
        /// over all dates.
        /// </summary>
        public List<ExpandoObject> getMovsAlmacenKpi()
        {
            List<ExpandoObject> result = new List<ExpandoObject>();
            try
            {
                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    // entradas sums costo over rows whose idconcepto starts with E, and salidas
                    // over rows starting with S; COALESCE turns an empty sum into 0.0. For
                    // example, a warehouse with E rows costing 10 and 5 and no S rows gives
                    // entradas 15 and salidas 0.0. A concept starting with any other letter counts
                    // toward neither total.
                    SqlCommand cmd = new SqlCommand("SELECT mvi.idalmacen,(SELECT COALESCE(SUM(mi1.costo),0.0) from movtosalmacen mi1 WHERE mvi.idalmacen =mi1.idalmacen AND mi1.idconcepto LIKE 'E%' ) as entradas,(SELECT COALESCE(SUM(mi2.costo),0.0) from movtosalmacen mi2 WHERE mvi.idalmacen =mi2.idalmacen AND mi2.idconcepto LIKE 'S%') as salidas FROM movtosalmacen mvi group by mvi.idalmacen;", conn);
                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic mov = new ExpandoObject();
                            mov.idalmacen = getColum(reader, "idalmacen");
                            mov.entradas = getColum(reader, "entradas");
                            mov.salidas = getColum(reader, "salidas");
                            result.Add(mov);
                        }
                    }
                    conn.Close();
                }
                return result;
            }
            catch (Exception e)
            {
                logs.Error("Exception en el repositorio : getMovsAlmacenKpi() - " + e.Message);
                // As in getMovsAlmacen, the failure reaches the caller instead of an empty or
                // partial list.
                throw;
            }
        }
    }
}
