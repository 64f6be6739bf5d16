using System;
using System.Collections.Generic;
using System.Data.OleDb;
using FSevice.Domain.Interfaces;
using System.Dynamic;
using System.Linq;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {
        private string connectionString;
        /// <summary>
        /// Builds the OLE DB connection string for the Visual FoxPro provider, using the branch's
        /// Dir as the data source; each read opens its own connection from it.
        /// </summary>
        public FXDataRepository(Domain.Entities.SucursalEntity sucursal)
        {            

            this.connectionString = "Provider=VFPOLEDB.1" + ";"
                            + "Data Source="+sucursal.Connection.Dir + ";";
            
        }

        /// <summary>
        /// Returns one record per row of almacen; on any exception it returns the rows already
        /// collected, so a failure mid-read yields a partial list, not an error.
        /// </summary>
        public List<ExpandoObject> getAlmacenes()
        {
            List<ExpandoObject> colAlmacenes = new List<ExpandoObject>();
            try
            {
                using (var objConnection = new OleDbConnection(connectionString))
                {
                    OleDbCommand cmd = new OleDbCommand("select * from almacen;", objConnection);
                    objConnection.Open();
                    OleDbDataReader reader = cmd.ExecuteReader();

                    // With no rows the loop is skipped and the empty list is returned.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic almacen = new ExpandoObject();
                            // getColum is used for every field, so how a missing or null column is
                            // handled depends on that method.
                            almacen.idalmacen = getColum(reader, "idalmacen");
                            almacen.nombre = getColum(reader, "nombre");
                            almacen.ultimofolio = getColum(reader, "ultimofolio");
                            almacen.idempresa = getColum(reader, "idempresa");
                            almacen.tipo = getColum(reader, "tipo");
                            colAlmacenes.Add(almacen);
                        }
                    }
                    return colAlmacenes;
                }
            }
            catch (Exception e)
            {

                // Swallows the exception; callers cannot tell a failed read from an empty table.
                return colAlmacenes;
            }
        }

        /// <summary>
        /// Same pattern as getAlmacenes over the areas table, with the connection disposed before
        /// the final return.
        /// </summary>
        public List<ExpandoObject> getAreas()
        {
            List<ExpandoObject> colareas = new List<ExpandoObject>();            
            try
            {
                using (var objConnection = new OleDbConnection(connectionString))
                {
                    OleDbCommand cmd = new OleDbCommand("select * from areas;",objConnection);
                    objConnection.Open();
                    OleDbDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {

                        while (reader.Read())
                        {
                            dynamic area = new ExpandoObject();                                               
                            area.idarea = getColum(reader, "idarea");
                            area.nombre = getColum(reader, "nombre");
                            // WorkspaceId keeps its mixed-case name so later syncing sees the same
                            // property name in both area lists.
                            area.WorkspaceId = getColum(reader, "WorkspaceId");
                            colareas.Add(area);
                        }
                           
                    }
                }
            }
            catch (Exception ex)
            {

                return colareas;
            }

            return colareas;
        }

        /// <summary>
        /// Reads areasrestaurant the same way; any error returns whatever rows were added before
        /// it.
        /// </summary>
        public List<ExpandoObject> getAreasRestaurant()
        {            
            List<ExpandoObject> colareas = new List<ExpandoObject>();
            try
            {                
                using (var objConnection = new OleDbConnection(connectionString))
                {
                    OleDbCommand cmd = new OleDbCommand("select * from areasrestaurant;",objConnection);
                    objConnection.Open();
                    OleDbDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {

                        while (reader.Read())
                        {
                            dynamic area = new ExpandoObject();
                            area.idarearestaurant = getColum(reader, "idarearestaurant");
                            area.descripcion = getColum(reader, "descripcion");
                            area.idtiposervicio = getColum(reader, "idtiposervicio");
                            area.WorkspaceId = getColum(reader, "WorkspaceId");
                            colareas.Add(area);
                        }
                        
                    }
                 }

            }
            catch (Exception ex)
            {

                return colareas;
            }

                return colareas;

        }

 

    }
}
