/*
 * Loads three lookup tables from SQL Server into lists of ExpandoObject records, one record per
 * row. Each method opens its own connection from the shared connectionString, runs a select * on
 * one table, copies a fixed set of columns through getColum into dynamic properties, and returns
 * the list. No state survives between calls, so the methods can be called in any order. Failures
 * are logged through logs with the method name and message, then rethrown to the caller.
 */
using FSevice.Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Reads every row of gruposi into one record each. On any failure the error is logged and
        /// rethrown, so callers can tell a failed read from a short table.
        /// </summary>
        public List<ExpandoObject> getGruposi()
        {
            // A table with no rows leaves this list empty, and it is still returned, never null.
            List<ExpandoObject> grupos = new List<ExpandoObject>();
            try
            {
                // The using block disposes the connection even when a read throws, before the
                // catch logs the error.
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = new SqlCommand("select * from gruposi;", con);
                    con.Open();
                    SqlDataReader rdr = cmd.ExecuteReader();
                    if (rdr.HasRows)
                    {
                        while (rdr.Read())
                        {
                            // Each row gets a fresh object, and callers read the property names
                            // set here, not the column names.
                            dynamic tmp = new ExpandoObject();
                            tmp.idgruposi = getColum(rdr, "idgruposi");
                            tmp.descripcion = getColum(rdr, "descripcion");
                            // The column idclasificacion is exposed under the key
                            // idgruposiclasificacion, the same name getGruposiClasificacion uses
                            // for its own id column.
                            tmp.idgruposiclasificacion = getColum(rdr, "idclasificacion");
                            tmp.idcuentacontable = getColum(rdr, "idcuentacontable");
                            tmp.idtipopedido = getColum(rdr, "idtipopedido");
                            tmp.prioridad = getColum(rdr, "prioridad");
                            grupos.Add(tmp);
                        }
                    }
                    con.Close();
                }
                return grupos;
            }
            catch (Exception e)
            {
                // Only the message is logged; the exception itself is rethrown.
                logs.Error("Exception en el repositorio : getGruposi() - " + e.Message);
                // A bare throw keeps the original stack trace intact.
                throw;
            }
        }
        public List<ExpandoObject> getGruposiClasificacion()
        {
            // Same pattern as getGruposi: one connection per call, select * on
            // gruposiclasificacion, three columns mapped per row, and an empty table gives an
            // empty list.
            List<ExpandoObject> grupos = new List<ExpandoObject>();
            try
            {
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = new SqlCommand("select * from gruposiclasificacion;", con);
                    con.Open();
                    SqlDataReader rdr = cmd.ExecuteReader();
                    if (rdr.HasRows)
                    {
                        while (rdr.Read())
                        {
                            dynamic tmp = new ExpandoObject();
                            tmp.idgruposiclasificacion = getColum(rdr, "idgruposiclasificacion");
                            tmp.descripcion = getColum(rdr, "descripcion");
                            tmp.clasificacionventa = getColum(rdr, "clasificacionventa");
                            grupos.Add(tmp);
                        }
                    }
                    con.Close();
                }
                return grupos;
            }
            catch (Exception e)
            {
                logs.Error("Exception en el repositorio : getGruposiClasificacion() - " + e.Message);
                // Rethrown after logging so callers see the failure instead of an empty result.
                throw;
            }
        }

        public List<ExpandoObject> getHorarioTurnos()
        {
            // Shift schedule rows keep their column names unchanged as property keys, and each
            // value is whatever getColum returns for that column, with no conversion here.
            List<ExpandoObject> horarios = new List<ExpandoObject>();
            try
            {
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = new SqlCommand("select * from horariosturnos;", con);
                    con.Open();
                    SqlDataReader rdr = cmd.ExecuteReader();
                    if (rdr.HasRows)
                    {
                        while (rdr.Read())
                        {
                            dynamic tmp = new ExpandoObject();
                            tmp.idhorarioturno = getColum(rdr, "idhorarioturno");
                            tmp.descripcionturno = getColum(rdr, "descripcionturno");
                            tmp.horainicial = getColum(rdr, "horainicial");
                            tmp.horafinal = getColum(rdr, "horafinal");
                            tmp.diasiguiente = getColum(rdr, "diasiguiente");
                            horarios.Add(tmp);
                        }
                    }
                    con.Close();
                }
                return horarios;
            }
            catch (Exception e)
            {
                logs.Error("Exception en el repositorio : getHorarioTurnos() - " + e.Message);
                // Same log-then-rethrow handling as the other two readers.
                throw;
            }
        }
    }
}
