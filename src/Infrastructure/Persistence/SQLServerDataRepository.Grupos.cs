/*
 * Loads the POS group configuration from the grupos table for the shared SQL Server repository,
 * using the class's connectionString to open a connection and its logs field to record failures.
 * Each row is copied column by column through getColum into a dynamic object.
 */
using FSevice.Domain.Interfaces;
using RestSharp;
using System.Data.SqlClient;
using System.Collections.Generic;
using System;
using System.Dynamic;
using System.Linq;
using FService.Domain.Utils;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        #region POS Config

        /// <summary>
        /// Reads every row of grupos into one dynamic object per row, with keys named after the
        /// columns. On any failure the error is logged and rethrown, so an empty list means no
        /// rows.
        /// </summary>
        public List<ExpandoObject> getGrupos()
        {
            // Created outside the try; the catch rethrows instead of returning it.
            List<ExpandoObject> item = new List<ExpandoObject>();

            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    SqlCommand command = new SqlCommand("select * from grupos;", connection);
                    connection.Open();
                    // The reader is read forward only, so each row must be copied before the next
                    // Read call moves past it.
                    SqlDataReader myReader = command.ExecuteReader();

                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            // Each assignment below adds a key to the object with exactly the
                            // written name, so callers must use this spelling and casing, for
                            // example WorkspaceId.
                            dynamic d = new ExpandoObject();
                            // The query selects every column, but only these nineteen names are
                            // copied; any other column in grupos is left out of the result.
                            d.idgrupo = getColum(myReader, "idgrupo");
                            d.descripcion = getColum(myReader, "descripcion");
                            d.clasificacion = getColum(myReader, "clasificacion");
                            d.prioridad = getColum(myReader, "prioridad");
                            d.color = getColum(myReader, "color");
                            d.colorletra = getColum(myReader, "colorletra");
                            d.prioridadimpresion = getColum(myReader, "prioridadimpresion");
                            d.cambiacolorcuenta = getColum(myReader, "cambiacolorcuenta");
                            d.colorcuenta = getColum(myReader, "colorcuenta");
                            d.colorletracuenta = getColum(myReader, "colorletracuenta");
                            d.solicitaautorizacion = getColum(myReader, "solicitaautorizacion");
                            d.imagenmenuelectronico = getColum(myReader, "imagenmenuelectronico");
                            d.extmenu = getColum(myReader, "extmenu");
                            d.porcentajepropina = getColum(myReader, "porcentajepropina");
                            d.imagen_menu = getColum(myReader, "imagen_menu");
                            d.id_etiqueta = getColum(myReader, "id_etiqueta");
                            d.WorkspaceId = getColum(myReader, "WorkspaceId");
                            d.alcohol = getColum(myReader, "alcohol");
                            d.servicecode = getColum(myReader, "servicecode");

                            item.Add(d);
                        }
                    }

                    // When an exception skips this line, leaving the using block still disposes
                    // the connection.
                    connection.Close();
                }

                return item;
            }
            catch (Exception ex)
            {
                // Only the message is logged, while the bare throw rethrows the original exception
                // with its stack trace intact.
                this.logs.Error($@"Exception en el repositorio : getGrupos() - {ex.Message}");
                throw;
            }
        }
        #endregion
    }
}
