/*
 * Reads the whole turnos table over a new SQL Server connection and maps each row to an
 * ExpandoObject holding a fixed set of its columns. getTurnos opens the connection from the
 * class's connectionString field and reads the rows with a SqlDataReader. It converts each value
 * through getColum, or getColumDate for the two date columns, and adds the row to the list it
 * returns. Any failure is written to logs and rethrown.
 */
using FService.Domain.Utils;
using FSevice.Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;

namespace FService.Infrastructure.Persistence
{
    //Implementación de los métodos del contrato establecido en la interface IDataRepository
    public partial class SQLServerDataRepository: IDataRepository
    {
        //método para retornar los turnos
        public List<ExpandoObject> getTurnos()
        {
            // When the table has no rows, this list is returned empty rather than null.
            List<ExpandoObject> listaTurnos = new List<ExpandoObject>();
            try
            {
                using (SqlConnection mySqlConnection = new SqlConnection(this.connectionString))
                {
                    // select * returns every column, but only the ones named below are copied, so
                    // a new column in turnos is left out until a line is added for it.
                    SqlCommand myCommand = new SqlCommand("select * from turnos", mySqlConnection);
                    mySqlConnection.Open();
                    SqlDataReader reader = myCommand.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Declared dynamic so that each assignment below adds a named member
                            // to this row object at run time.
                            dynamic turno_temp = new ExpandoObject();
                            turno_temp.idturnointerno = getColum(reader, "idturnointerno");
                            turno_temp.idturno = getColum(reader, "idturno");
                            turno_temp.fondo = getColum(reader, "fondo");
                            // apertura and cierre go through getColumDate, while every other
                            // column goes through getColum.
                            turno_temp.apertura = getColumDate(reader, "apertura");
                            turno_temp.cierre = getColumDate(reader, "cierre");
                            // The column estacion is exposed under the name idestacion, so
                            // consumers of this list must use that key.
                            turno_temp.idestacion = getColum(reader, "estacion");
                            turno_temp.cajero = getColum(reader, "cajero");
                            turno_temp.efectivo = getColum(reader, "efectivo");
                            turno_temp.tarjeta = getColum(reader, "tarjeta");
                            turno_temp.vales = getColum(reader, "vales");
                            turno_temp.credito = getColum(reader, "credito");
                            turno_temp.procesadoweb = getColum(reader, "procesadoweb");
                            turno_temp.idempresa = getColum(reader, "idempresa");
                            turno_temp.enviadoacentral = getColum(reader, "enviadoacentral");
                            turno_temp.fechaenviado = getColum(reader, "fechaenviado");
                            turno_temp.usuarioenvio = getColum(reader, "usuarioenvio");
                            turno_temp.offline = getColum(reader, "offline");
                            turno_temp.enviadoaf = getColum(reader, "enviadoaf");
                            turno_temp.corte_enviado = getColum(reader, "corte_enviado");
                            turno_temp.eliminartemporalesencierre = getColum(reader, "eliminartemporalesencierre");
                            turno_temp.idmesero = getColum(reader, "idmesero");
                            listaTurnos.Add(turno_temp);
                        }
                    }
                    // Disposing the using block would also close the connection; this line closes
                    // it before the list is returned.
                    mySqlConnection.Close();
                }
                return listaTurnos;
            }
            catch (Exception e)
            {
                // The error is logged and rethrown, so the caller can tell a failure from an empty
                // table.
                logs.Error("Exception en el repositorio : getTurnos() - " + e.Message);
                // Rows read before the failure are not returned.
                throw;
            }
        }
    }
}
