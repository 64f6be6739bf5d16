/*
 * Loads expense rows from the OleDb source opened with the class's connectionString, turning each
 * row into an ExpandoObject whose members copy the row's columns through the getColum and
 * getColumDate helpers. Each object also carries a gastosmovtos member filled by getGastosMovs
 * with that row's folio.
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
        /// Returns the records with fecha strictly between ini and fin; rows dated exactly ini or
        /// exactly fin are excluded. Any exception propagates, so a returned list is complete.
        /// </summary>
        public List<ExpandoObject> getGastos(DateTime ini, DateTime fin)
        {
            // The list starts empty, so a range with no matching rows returns an empty list, not
            // null.
            List < ExpandoObject > list = new List<ExpandoObject>();
            try
            {
                using (OleDbConnection conn = new OleDbConnection(connectionString))
                {
                    // OleDb binds '?' placeholders by position, not by name, so the first
                    // parameter added becomes the lower bound and the second the upper bound.
                    OleDbCommand cmd = new OleDbCommand("select * from gastos where fecha > ? and fecha < ? ;" ,conn );
                    // Keep this before the fin parameter. Swapping them would ask for fecha > fin
                    // and fecha < ini, which returns nothing for any ini earlier than fin.
                    cmd.Parameters.Add(new OleDbParameter("?", ini));
                    cmd.Parameters.Add(new OleDbParameter("?", fin));
                    conn.Open();
                    OleDbDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows) 
                    {
                        while (reader.Read()) 
                        {
                            dynamic instance = new ExpandoObject();
                            // Member names copy the column names exactly, including casing such as
                            // Idtipogasto and EnviadoAF. Callers reading these dynamic members
                            // must use the same spelling.
                            instance.idgasto = getColum(reader, "idgasto");
                            instance.fecha = getColumDate(reader, "fecha");
                            instance.idcuentacontable = getColum(reader, "idcuentacontable");
                            instance.referencia = getColum(reader, "referencia");
                            instance.descuento = getColum(reader, "descuento");
                            instance.usuario = getColum(reader, "usuario");
                            instance.cancelado = getColum(reader, "cancelado");
                            instance.usuariocancelo = getColum(reader, "usuariocancelo");
                            instance.idcompra = getColum(reader, "idcompra");
                            instance.Idtipogasto = getColum(reader, "Idtipogasto");
                            instance.idempresa = getColum(reader, "idempresa");
                            instance.idsubtipogastos = getColum(reader, "idsubtipogastos");
                            instance.observaciones = getColum(reader, "observaciones");
                            instance.tipodemovimiento = getColum(reader, "tipodemovimiento");
                            instance.enviadoacentral = getColum(reader, "enviadoacentral");
                            instance.editadosucursal = getColum(reader, "editadosucursal");
                            instance.foliofactura = getColum(reader, "foliofactura");
                            instance.idgastocentral = getColum(reader, "idgastocentral");
                            instance.idproveedor = getColum(reader, "idproveedor");
                            instance.folio = getColum(reader, "folio");
                            instance.EnviadoAF = getColum(reader, "EnviadoAF");
                            instance.IntentoEnvioAF = getColum(reader, "IntentoEnvioAF");
                            // The folio is parsed from its text form. A DBNull folio yields an
                            // empty string, and int.Parse then throws a FormatException that
                            // escapes the method.
                            instance.gastosmovtos = getGastosMovs(int.Parse(reader["folio"].ToString()));
                            list.Add(instance);
                        }
                    }

                    // Returning inside the using block still disposes the connection before the
                    // caller receives the list.
                    return list;
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the exception with its original stack trace intact.
                throw;
            }
        }
    }
}
