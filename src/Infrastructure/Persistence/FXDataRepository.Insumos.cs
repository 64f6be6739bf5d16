using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Dynamic;
using FSevice.Domain.Interfaces;


namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository: IDataRepository
    {
        /// <summary>
        /// Returns one ExpandoObject per row of the insumos table, in reader order. Any exception
        /// after the connection is created is rethrown, so a failed read is never taken for a
        /// short table.
        /// </summary>
        public List<ExpandoObject>getInsumos()
        {
            List<ExpandoObject> result = new List<ExpandoObject>();

            using (OleDbConnection con = new OleDbConnection(connectionString))
            {
                try
                {
                    // The query selects every column but only eight are copied; extra columns are
                    // ignored.
                    OleDbCommand cmd = new OleDbCommand("select * from insumos;", con);

                    con.Open();
                    OleDbDataReader dr = cmd.ExecuteReader();
                    
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            // Each field is set by name through the dynamic binder, so a
                            // misspelled name becomes a new key rather than a compile error.
                            dynamic insumo = new ExpandoObject();
                            insumo.idinsumo = getColum(dr, "idinsumo");
                            insumo.descripcion = getColum(dr, "descripcion");
                            insumo.idgruposi = getColum(dr, "idgruposi");
                            insumo.unidad = getColum(dr, "unidad");
                            insumo.elaborado = getColum(dr, "elaborado");
                            insumo.rendimientoelaborado = getColum(dr, "rendimientoelaborado");
                            insumo.minutosalerta = getColum(dr, "minutosalerta");
                            insumo.minutospreparacion = getColum(dr, "minutospreparacion");
                            result.Add(insumo);
                        }
                    }

                    return result;
                }
                catch (Exception )
                {
                    // The rows already added are not returned.
                    throw;
                }
            }
        }
    }
}
