/*
 * Reads every row of the insumosdetalle table over OLE DB and returns each row as an ExpandoObject
 * whose properties carry the column values, using the connectionString and getColum members shared
 * across this partial repository class.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Dynamic;
using FSevice.Domain.Interfaces;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {
        /// <summary>
        /// Every outcome is a list, possibly empty, or an exception when the read fails.
        /// </summary>
        public List<ExpandoObject> getInsumosDetalle()
        {
            // Created before the try so that the one list is returned whether or not any rows are
            // read.
            List<ExpandoObject> l_result = new List<ExpandoObject>();

            string query = "select * from insumosdetalle;";

            try
            {
                // The using block disposes the connection whether reading finishes normally or
                // throws.
                using (OleDbConnection conexion = new OleDbConnection(connectionString))
                {
                    conexion.Open();

                    OleDbCommand cmd = new OleDbCommand(query, conexion);

                    OleDbDataReader reader = cmd.ExecuteReader();

                    // An empty table leaves l_result empty.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Each row gets a fresh dynamic object, so its properties are created
                            // by assignment and no two list entries share state.
                            dynamic l_item = new System.Dynamic.ExpandoObject();
                            l_item.idinsumo = getColum(reader, "idinsumo");
                            l_item.idempresa = getColum(reader, "idempresa");
                            l_item.inventariable = getColum(reader, "inventariable");
                            l_item.costo = getColum(reader, "costo");
                            l_item.costopromedio = getColum(reader, "costopromedio");
                            l_item.impuesto1 = getColum(reader, "impuesto1");
                            l_item.impuesto2 = getColum(reader, "impuesto2");
                            l_item.impuesto3 = getColum(reader, "impuesto3");
                            l_item.costoconimpuestos = getColum(reader, "costoconimpuestos");
                            l_item.merma = getColum(reader, "merma");
                            l_item.descargar = getColum(reader, "descargar");
                            l_item.usarbasculainv = getColum(reader, "usarbasculainv");
                            l_item.alertaexistencias = getColum(reader, "alertaexistencias");
                            // The estatus column is stored under the property name
                            // idinsuestatusmo, so consumers must read that key rather than
                            // estatus.
                            l_item.idinsuestatusmo = getColum(reader, "estatus");
                            l_item.costoestandar = getColum(reader, "costoestandar");
                            l_item.idarea = getColum(reader, "idarea");
                            l_result.Add(l_item);
                        }
                    }
                }
                // The list is returned only after the using block ends, so the connection has
                // already been disposed when the caller receives it.
                return l_result;
            }
            catch (Exception)
            {
                // Any failure, including one partway through reading, lands here and is rethrown,
                // so callers can tell an unreachable database from a partial or empty result.
                throw;
            }
        }
    }
}
