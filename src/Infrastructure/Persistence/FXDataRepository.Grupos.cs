/*
 * Reads every row of the grupos table over OLE DB and returns each row as a dynamic object
 * carrying a fixed set of named columns. It opens a connection with the class's connectionString
 * and pulls each value by name through the getColum helper.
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
        /// Returns an empty list, not null, when the table has no rows. Any error is passed on to
        /// the caller.
        /// </summary>
        public List<ExpandoObject> getGrupos()
        {
            // Created before the try and returned once every row is read.
            List<ExpandoObject> grupos = new List<ExpandoObject>();

            try
            {

                // The using block closes the connection when it exits, both on the normal return
                // and when an exception is rethrown.
                using (OleDbConnection cn = new OleDbConnection(this.connectionString))
                {
                    // Because the query uses select *, column order does not matter here, since
                    // each value is then fetched by name.
                    OleDbCommand cmd = new OleDbCommand("select * from grupos;", cn);
                    cn.Open();
                    OleDbDataReader dr = cmd.ExecuteReader();
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            // Each ExpandoObject gets nineteen properties spelled exactly like
                            // their columns, including the mixed-case WorkspaceId. Callers must
                            // read them by those names.
                            dynamic grupo = new ExpandoObject();
                            grupo.idgrupo = getColum(dr, "idgrupo");
                            grupo.descripcion = getColum(dr, "descripcion");
                            grupo.clasificacion = getColum(dr, "clasificacion");
                            grupo.prioridad = getColum(dr, "prioridad");
                            grupo.color = getColum(dr, "color");
                            grupo.colorletra = getColum(dr, "colorletra");
                            grupo.prioridadimpresion = getColum(dr, "prioridadimpresion");
                            grupo.cambiacolorcuenta = getColum(dr, "cambiacolorcuenta");
                            grupo.colorcuenta = getColum(dr, "colorcuenta");
                            grupo.colorletracuenta = getColum(dr, "colorletracuenta");
                            grupo.solicitaautorizacion = getColum(dr, "solicitaautorizacion");
                            grupo.imagenmenuelectronico = getColum(dr, "imagenmenuelectronico");
                            grupo.extmenu = getColum(dr, "extmenu");
                            grupo.porcentajepropina = getColum(dr, "porcentajepropina");
                            grupo.imagen_menu = getColum(dr, "imagen_menu");
                            grupo.id_etiqueta = getColum(dr, "id_etiqueta");
                            grupo.WorkspaceId = getColum(dr, "WorkspaceId");
                            grupo.alcohol = getColum(dr, "alcohol");
                            grupo.servicecode = getColum(dr, "servicecode");
                            // Rows are added in the order the reader yields them, since the query
                            // has no order by clause.
                            grupos.Add(grupo);
                        }
                    }
                }
                return grupos;
            }
            catch (Exception)
            {
                // Any failure, whether opening, querying or reading a column, lands here and is
                // rethrown, so callers never get a partial or empty list in its place.
                throw;
            }
        }
    }
}
