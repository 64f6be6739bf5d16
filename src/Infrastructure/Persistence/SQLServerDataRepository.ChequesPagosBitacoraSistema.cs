/*
 * Reads two tables into lists of ExpandoObject rows, one selected by cheque folio and one by a
 * time window. Each method opens its own SqlConnection from the class's connectionString and runs
 * one parameterized select. It copies a fixed set of named columns into a new ExpandoObject per
 * row, then closes the connection. The methods share only connectionString and logs, so they can
 * be called in any order. A failure is logged through logs and rethrown, so a caller gets either
 * the finished list or an exception.
 */
using FService.Domain.Utils;
using FSevice.Domain.Interfaces;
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
        /// Returns every chequespagos row whose folio equals id, each as an ExpandoObject with nine
        /// column-named properties; a folio with no rows yields an empty list, not null.
        /// </summary>
        public List<ExpandoObject> getChequesPagos(int id)
        {
            var chequepago = new List<ExpandoObject>();
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                try
                {
                    string consulta = "select * from chequespagos where folio=@folio;";
                    SqlCommand command = new SqlCommand(consulta, conn);
                    // The id is sent as a typed Int parameter rather than joined into the SQL
                    // text, so its value cannot alter the statement.
                    command.Parameters.Add("@folio", System.Data.SqlDbType.Int);
                    command.Parameters["@folio"].Value = id;
                    conn.Open();
                    SqlDataReader data = command.ExecuteReader();
                    if (data.HasRows)
                    {
                        while (data.Read())
                        {
                            // Only the columns read below become properties; any other column
                            // returned by select * is not copied.
                            dynamic fila = new ExpandoObject();
                            fila.folio = getColum(data, "folio");
                            fila.idformadepago = getColum(data, "idformadepago");
                            fila.importe = getColum(data, "importe");
                            fila.propina = getColum(data, "propina");
                            fila.tipodecambio = getColum(data, "tipodecambio");
                            fila.referencia = getColum(data, "referencia");
                            fila.idturno_cierre = getColum(data, "idturno_cierre");
                            fila.procesado = getColum(data, "procesado");
                            fila.sistema_envio = getColum(data, "sistema_envio");
                            chequepago.Add(fila);
                        }
                    }
                    conn.Close();
                    return chequepago;
                }
                catch (Exception e)
                {
                    // The message is logged and the exception rethrown, so a partial list is never
                    // taken for a complete one.
                    logs.Error("Exception en el repositorio : getChequesPagos() - " + e.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns bitacorasistema rows whose fecha lies strictly between ini and fin, each as an
        /// ExpandoObject with ten properties.
        /// </summary>
        public List<ExpandoObject> getBitacoraSistema(DateTime ini, DateTime fin)
        {
            var bitacora = new List<ExpandoObject>();

            // Here the try encloses the using, so a failure while opening the connection is also
            // logged before being rethrown.
            try
            {
                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    // Parameters are typed DateTime, so values before 1753 make the command fail
                    // and end in the catch, which logs and rethrows.
                    SqlCommand command = new SqlCommand("select * from bitacorasistema where fecha > @from and fecha < @to ;", conn);
                    // Both bounds are exclusive: a row stamped exactly at ini or fin is left out,
                    // and if ini is not earlier than fin no row can match and the list comes back
                    // empty.
                    command.Parameters.Add("@from", System.Data.SqlDbType.DateTime);
                    command.Parameters["@from"].Value = ini;
                    command.Parameters.Add("@to", System.Data.SqlDbType.DateTime);
                    command.Parameters["@to"].Value = fin;
                    conn.Open();
                    SqlDataReader data = command.ExecuteReader();
                    if (data.HasRows)
                    {
                        while (data.Read())
                        {
                            dynamic fila = new ExpandoObject();
                            // Only fecha is read through getColumDate; every other column goes
                            // through getColum.
                            fila.fecha = getColumDate(data, "fecha");
                            fila.usuario = getColum(data, "usuario");
                            fila.evento = getColum(data, "evento");
                            fila.valores = getColum(data, "valores");
                            fila.estacion = getColum(data, "estacion");
                            fila.idempresa = getColum(data, "idempresa");
                            fila.seriefolio = getColum(data, "seriefolio");
                            fila.numcheque = getColum(data, "numcheque");
                            fila.usuariosolicita = getColum(data, "usuariosolicita");
                            fila.tipoalerta = getColum(data, "tipoalerta");
                            bitacora.Add(fila);
                        }
                    }
                    conn.Close();
                }

                return bitacora;
            }
            catch (Exception e)
            {
                logs.Error("Exception en el repositorio : getBitacoraSistema() - " + e.Message);
                throw;
            }
        }
    }
}
