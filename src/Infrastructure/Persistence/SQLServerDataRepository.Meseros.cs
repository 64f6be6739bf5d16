/*
 * Loads every row of the meseros table into a list of dynamic objects, one object per row, with
 * properties copied by column name through getColum. It uses the connectionString and logs members
 * from the rest of this partial class, and any database error is logged before it reaches the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;
using System.Security.Cryptography;
using FSevice.Domain.Entities;
using FSevice.Domain.Interfaces;
using FService.Domain.Utils;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
         /// <summary>
         /// Returns one ExpandoObject per row, each with the same sixteen properties set below; the
         /// list is empty when the table has no rows.
         /// </summary>
         public  List<ExpandoObject> getMeseros()
        {
            // Created before the query runs, so a result with no rows returns this empty list
            // rather than null.
            List<ExpandoObject> mesero = new List<ExpandoObject>();
            try
            {
                // The using block disposes the connection when an exception skips the Close call
                // below.
                using (SqlConnection sqlConnection = new SqlConnection(this.connectionString))
                {
                    // Only the columns named below are read from the select *, so any other column
                    // in the table never reaches the caller.
                    SqlCommand sqlCommand = new SqlCommand("select * from meseros;", sqlConnection);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            // Declaring it dynamic lets each assignment below add a new property
                            // to the ExpandoObject.
                            dynamic objeto = new ExpandoObject();
                            objeto.idmeserointerno = getColum(sqlDataReader, "idmeserointerno");
                            objeto.idmesero = getColum(sqlDataReader, "idmesero");
                            objeto.nombre = getColum(sqlDataReader, "nombre");
                            objeto.contraseña = getColum(sqlDataReader, "contraseña");
                            objeto.tipo = getColum(sqlDataReader, "tipo");
                            objeto.fotografia = getColum(sqlDataReader, "fotografia");
                            objeto.visible = getColum(sqlDataReader, "visible");
                            objeto.idempresa = getColum(sqlDataReader, "idempresa");
                            objeto.tipoacceso = getColum(sqlDataReader, "tipoacceso");
                            objeto.capturarestringidamesas = getColum(sqlDataReader, "capturarestringidamesas");
                            objeto.perfil = getColum(sqlDataReader, "perfil");
                            objeto.monitormeserocolorfondo = getColum(sqlDataReader, "monitormeserocolorfondo");
                            objeto.monitormeserocolorletra = getColum(sqlDataReader, "monitormeserocolorletra");
                            objeto.accesoindicadormesas = getColum(sqlDataReader, "accesoindicadormesas");
                            objeto.turnoabierto = getColum(sqlDataReader, "turnoabierto");
                            objeto.comision = getColum(sqlDataReader, "comision");

                            mesero.Add(objeto);

                        }
                    }
                    sqlConnection.Close();
                    return mesero;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the original exception then goes on to the
                // caller unchanged.
                logs.Error("Exception en el repositorio : getMeseros() - " + ex.Message);
                // On any failure the error is logged and rethrown, so callers never take a partial
                // list for a complete one; an empty list means no rows.
                throw;
            }
        }
    }
}
