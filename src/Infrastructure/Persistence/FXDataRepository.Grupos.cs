using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Dynamic;
using FSevice.Domain.Interfaces;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {
        public List<ExpandoObject> getGrupos()
        {
            // Created before the try and returned once every row is read.
            List<ExpandoObject> vivo = new List<ExpandoObject>();

            try
            {

                using (OleDbConnection cn = new OleDbConnection(this.connectionString))
                {
                    OleDbCommand cmd = new OleDbCommand("select * from grupos;", cn);
                    // The connection is opened only after the command is built and is closed when
                    // the using block ends.
                    cn.Open();
                    OleDbDataReader dr = cmd.ExecuteReader();
                    // When the table has no rows the loop is skipped and an empty list is
                    // returned.
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            // Each row becomes a dynamic record whose member names match the
                            // column names, so consumers read fields by name.
                            dynamic dofy = new ExpandoObject();
                            dofy.idgrupo = getColum(dr, "idgrupo");
                            dofy.descripcion = getColum(dr, "descripcion");
                            dofy.clasificacion = getColum(dr, "clasificacion");
                            dofy.prioridad = getColum(dr, "prioridad");
                            dofy.color = getColum(dr, "color");
                            dofy.colorletra = getColum(dr, "colorletra");
                            dofy.prioridadimpresion = getColum(dr, "prioridadimpresion");
                            dofy.cambiacolorcuenta = getColum(dr, "cambiacolorcuenta");
                            dofy.colorcuenta = getColum(dr, "colorcuenta");
                            dofy.colorletracuenta = getColum(dr, "colorletracuenta");
                            dofy.solicitaautorizacion = getColum(dr, "solicitaautorizacion");
                            dofy.imagenmenuelectronico = getColum(dr, "imagenmenuelectronico");
                            dofy.extmenu = getColum(dr, "extmenu");
                            dofy.porcentajepropina = getColum(dr, "porcentajepropina");
                            dofy.imagen_menu = getColum(dr, "imagen_menu");
                            dofy.id_etiqueta = getColum(dr, "id_etiqueta");
                            dofy.WorkspaceId = getColum(dr, "WorkspaceId");
                            dofy.alcohol = getColum(dr, "alcohol");
                            dofy.servicecode = getColum(dr, "servicecode");
                            vivo.Add(dofy);
                        }
                    }
                }
                return vivo;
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
