using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Dynamic;
using FSevice.Domain.Entities;
using FSevice.Domain.Interfaces;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {
        /// <summary>
        /// Returns audit-log rows whose fecha lies strictly between ini and fin; rows stamped
        /// exactly at either bound are left out. Any failure is rethrown, so callers can tell an
        /// error from an empty span.
        /// </summary>
        public List<ExpandoObject> getBitacoraSistema(DateTime ini,DateTime fin)
        {
            var lista = new List<ExpandoObject>();
            try
            {
                using (OleDbConnection conn = new OleDbConnection(connectionString))
                {
                    OleDbCommand command = new OleDbCommand("select * from bitacorasistema where fecha > ? and fecha < ? ;", conn);
                    // OleDb binds "?" placeholders by position, not name, so ini must be added
                    // before fin to match the SQL order.
                    command.Parameters.Add(new OleDbParameter("?", ini));
                    command.Parameters.Add(new OleDbParameter("?", fin));
                    conn.Open();
                    OleDbDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Each row becomes an ExpandoObject whose member names are the column
                            // names, so readers of these records depend on these exact spellings.
                            dynamic item = new ExpandoObject();
                            item.fecha = getColumDate(reader, "fecha");
                            item.usuario = getColum(reader, "usuario");
                            item.evento = getColum(reader, "evento");
                            item.valores = getColum(reader, "valores");
                            item.estacion = getColum(reader, "estacion");
                            item.idempresa = getColum(reader, "idempresa");
                            item.seriefolio = getColum(reader, "seriefolio");
                            item.numcheque = getColum(reader, "numcheque");
                            item.usuariosolicita = getColum(reader, "usuariosolicita");
                            item.tipoalerta = getColum(reader, "tipoalerta");
                            lista.Add(item);

                        }
                    }
                  
                }
                return lista;
            }
            catch (Exception)
            {
                // Rethrows the exception rather than returning the rows added before it, so a mid-
                // read failure gives no partial list.
                throw;
            }
        }

        /// <summary>
        /// Returns cancelled-item rows with fecha strictly between ini and fin. Unlike
        /// getBitacoraSistema, the try sits inside the using, so the connection is disposed whether
        /// the read returns or throws.
        /// </summary>
        public List<ExpandoObject> getCancela(DateTime ini, DateTime fin)
        {
            var lista = new List<ExpandoObject>();
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                try
                {
                    OleDbCommand command = new OleDbCommand("select * from cancela where fecha > ? and fecha < ? ;", conn);
                    // Same positional binding as the audit query: ini first, then fin.
                    command.Parameters.Add(new OleDbParameter("?", ini));
                    command.Parameters.Add(new OleDbParameter("?", fin));
                    conn.Open();
                    OleDbDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic item = new ExpandoObject();
                            item.foliocheque = getColum(reader, "foliocheque");
                            item.comanda = getColum(reader, "comanda");
                            item.cantidad = getColum(reader, "cantidad");
                            item.clave = getColum(reader, "clave");
                            item.razon = getColum(reader, "razon");
                            item.fecha = getColumDate(reader, "fecha");
                            item.usuario = getColum(reader, "usuario");
                            item.precio = getColum(reader, "precio");
                            item.idmotivocancela = getColum(reader, "idmotivocancela");
                            item.idturno_cierre = getColum(reader, "idturno_cierre");
                            item.procesado = getColum(reader,"procesado");
                            lista.Add(item);
                        }
                    }
                    return lista;
                }
                catch(Exception)
                {
                    // Rows read before a failure are not returned; the failure is rethrown.
                    throw;
                }
            }
        }

    }
}
