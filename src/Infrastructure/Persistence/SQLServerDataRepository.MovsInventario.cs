/*
 * Reads inventory movement rows from the SQL Server table movsinv and returns them as lists of
 * ExpandoObject records. One method copies each row's columns into a record, and the other sums
 * the costo column per warehouse. Each call opens its own connection from connectionString and
 * reads columns through the getColum and getColumDate helpers. Errors are logged and rethrown.
 */
using FSevice.Domain.Interfaces;
using FService.Domain.Utils;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Returns one record per movsinv row strictly between ini and fin; rows dated exactly at
        /// either bound are excluded. On any failure the error is logged and rethrown, so callers
        /// never take a partial list for a complete one.
        /// </summary>
        public List<ExpandoObject> getMovsInventario(DateTime ini, DateTime fin)
        {
            List<ExpandoObject> result = new List<ExpandoObject>();

            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString)) {

                    SqlCommand command = new SqlCommand("select * from movsinv where fecha > @from and fecha < @to ;", connection);

                    // Both bounds are typed as SQL DateTime, so a value outside that type's range
                    // throws when the command runs, and the catch logs and rethrows it. The value
                    // is also rounded to that type's precision, which can move a bound slightly.
                    command.Parameters.Add("@from", System.Data.SqlDbType.DateTime);
                    command.Parameters["@from"].Value = ini;
                    command.Parameters.Add("@to", System.Data.SqlDbType.DateTime);
                    command.Parameters["@to"].Value = fin; 
                      

                    connection.Open();

                    SqlDataReader rd = command.ExecuteReader();

                    // When no rows match, the list is returned empty, never null.
                    if (rd.HasRows)
                    {
                        while (rd.Read())
                        {
                            dynamic item = new ExpandoObject();
                            // fecha is the only column read through getColumDate; every other
                            // column goes through getColum.
                            item.fecha = getColumDate(rd, "fecha");
                            item.foliocheque = getColum(rd, "foliocheque");
                            item.movto = getColum(rd, "movto");
                            item.idcompra = getColum(rd, "idcompra");
                            item.traspaso = getColum(rd, "traspaso");
                            item.invfisico = getColum(rd, "invfisico");
                            item.idconcepto = getColum(rd, "idconcepto");
                            // The record property idinsumo is filled from the column named insumo.
                            // It is the only property here whose name differs from its source
                            // column.
                            item.idinsumo = getColum(rd, "insumo");
                            item.costo = getColum(rd, "costo");
                            item.cantidad = getColum(rd, "cantidad");
                            item.idalmacen = getColum(rd, "idalmacen");
                            item.idturno = getColum(rd, "idturno");
                            item.presentaciondestino = getColum(rd, "presentaciondestino");
                            item.idpedido = getColum(rd, "idpedido");
                            item.enviadoacentral = getColum(rd, "enviadoacentral");
   
                            result.Add(item);
                        }
                    }

                    connection.Close();
                }

                return result;

            }
            catch (Exception ex)
            {
                logs.Error("Exception en el repositorio : getMovsInventario() - " + ex.Message);
                throw;
            }

        }

        /// <summary>
        /// Returns one record per distinct idalmacen in movsinv, over all dates. For example, a
        /// warehouse with rows (E1, costo 10), (E2, 5) and (S1, 3) gives entradas 15 and salidas 3.
        /// Rows whose idconcepto starts with neither E nor S are left out of both sums.
        /// </summary>
        public List<ExpandoObject> getMovsInvetarioKpi()
        {
            List<ExpandoObject> result = new List<ExpandoObject>();

            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                {

                    // COALESCE turns a missing sum into 0.0. A null idalmacen still forms a group,
                    // but the equality test never matches null, so that group reports 0.0 for both
                    // sums.
                    SqlCommand command = new SqlCommand("SELECT mvi.idalmacen,(SELECT COALESCE(SUM(mi1.costo),0.0) from movsinv mi1 WHERE mvi.idalmacen =mi1.idalmacen AND mi1.idconcepto LIKE 'E%' ) as entradas,(SELECT COALESCE(SUM(mi2.costo),0.0) from movsinv mi2 WHERE mvi.idalmacen =mi2.idalmacen AND mi2.idconcepto LIKE 'S%') as salidas from movsinv mvi group by mvi.idalmacen;", connection);

                    connection.Open();

                    SqlDataReader rd = command.ExecuteReader();

                    if (rd.HasRows)
                    {
                        while (rd.Read())
                        {
                            dynamic item = new ExpandoObject();
                           
                            item.idalmacen = getColum(rd, "idalmacen");
                            item.entradas = getColum(rd, "entradas");
                            item.salidas = getColum(rd, "salidas");

                            result.Add(item);
                        }
                    }

                    connection.Close();
                }

                return result;

            }
            catch (Exception ex)
            {
                // A failure is logged and rethrown, so it is never taken for an empty table.
                logs.Error("Exception en el repositorio : getMovsInvetarioKpi() - " + ex.Message);
                throw;
            }

        }


    }
}
