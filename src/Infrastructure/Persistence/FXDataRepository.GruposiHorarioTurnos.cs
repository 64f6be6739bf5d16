/*
 * Loads three lookup tables (gruposi, gruposiclasificacion and horariosturnos) through OLE DB and
 * returns each as a list of ExpandoObject records, one record per row. Each method opens its own
 * connection from the class's connectionString and runs a select of all columns. It then copies a
 * fixed set of named columns into dynamic properties through getColum. The methods share no state
 * beyond that connection string, so they can be called in any order, and each call reads the table
 * again.
 */
using FSevice.Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Dynamic;
using System.Linq;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {
        /// <summary>
        /// Reads every row of gruposi into one ExpandoObject per row. It returns an empty list when
        /// the table has no rows and throws when the connection fails.
        /// </summary>
        public List<ExpandoObject> getGruposi()
        {
            // The list is created outside the try; the catch rethrows, so callers never receive a
            // partial or empty list in place of a failed read.
            List<ExpandoObject> response = new List<ExpandoObject>();
            try
            {
                // The using block disposes the connection when it exits, including when a read
                // throws, and every row is copied into the list before that happens.
                using (OleDbConnection ConexionInterna = new OleDbConnection(connectionString))
                {
                    // The query fetches every column, but only the six read below become
                    // properties of the record, so any other column in the table is left out.
                    OleDbCommand ls_query = new OleDbCommand("select * from gruposi;", ConexionInterna);
                    ConexionInterna.Open();
                    OleDbDataReader lector = ls_query.ExecuteReader();
                    // With no rows, the loop is skipped and the list that comes back stays empty.
                    if (lector.HasRows)
                    {
                        while (lector.Read())
                        {
                            dynamic localJSON = new System.Dynamic.ExpandoObject();
                            localJSON.idgruposi = getColum(lector, "idgruposi" );
                            localJSON.descripcion = getColum(lector, "descripcion");
                            // The source column idclasificacion is stored under the property name
                            // idgruposiclasificacion, the same name that records from
                            // getGruposiClasificacion use for their key.
                            localJSON.idgruposiclasificacion = getColum(lector, "idclasificacion");
                            localJSON.idcuentacontable = getColum(lector, "idcuentacontable");
                            localJSON.idtipopedido = getColum(lector, "idtipopedido");
                            localJSON.prioridad = getColum(lector, "prioridad");
                           
                            response.Add(localJSON); 

                        }
                    }
                }
                return response;
            }
            catch (Exception ex)
            {
                // Rethrowing without an argument keeps the original exception and its stack trace
                // for the caller.
                throw;
            }
        }

        /// <summary>
        /// Same pattern as getGruposi: one record per row, with any exception rethrown.
        /// </summary>
        public List<ExpandoObject> getGruposiClasificacion()
        {
            List<ExpandoObject> response = new List<ExpandoObject>();
            try
            {
                using (OleDbConnection ConexionInterna = new OleDbConnection(connectionString))
                {
                    OleDbCommand ls_query = new OleDbCommand("select * from gruposiclasificacion;", ConexionInterna);
                    ConexionInterna.Open();
                    OleDbDataReader lector = ls_query.ExecuteReader();
                    if (lector.HasRows)
                    {
                        while (lector.Read())
                        {
                            dynamic localJSON = new System.Dynamic.ExpandoObject();
                            // Here each property name matches its column name, unlike the renamed
                            // classification field in getGruposi.
                            localJSON.idgruposiclasificacion = getColum(lector, "idgruposiclasificacion");
                            localJSON.descripcion = getColum(lector, "descripcion");
                            localJSON.clasificacionventa = getColum(lector, "clasificacionventa");
                          

                            response.Add(localJSON);

                        }
                    }
                }
                return response;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns one record per row of horariosturnos with five fields. Like the other two
        /// methods, it rethrows any failure from the connection, the query or the read.
        /// </summary>
        public List<ExpandoObject> getHorarioTurnos()
        {
            List<ExpandoObject> response = new List<ExpandoObject>();
            try
            {
                using (OleDbConnection ConexionInterna = new OleDbConnection(connectionString))
                {
                    OleDbCommand ls_query = new OleDbCommand("select * from horariosturnos;", ConexionInterna);
                    ConexionInterna.Open();
                    OleDbDataReader lector = ls_query.ExecuteReader();
                    if (lector.HasRows)
                    {
                        while (lector.Read())
                        {
                            dynamic localJSON = new System.Dynamic.ExpandoObject();
                            localJSON.idhorarioturno =                 getColum(lector, "idhorarioturno");
                            localJSON.descripcionturno =               getColum(lector, "descripcionturno");
                            // The hour values and diasiguiente are copied as read, and nothing
                            // here converts them or checks that horainicial comes before
                            // horafinal.
                            localJSON.horainicial =                    getColum(lector, "horainicial");
                            localJSON.horafinal =                      getColum(lector, "horafinal");
                            localJSON.diasiguiente =                   getColum(lector, "diasiguiente");

                            response.Add(localJSON);

                        }
                    }
                }
                return response;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
