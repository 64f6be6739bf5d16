using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Security.Policy;
using RestSharp;
using FService.Domain.Utils;


namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository:FSevice.Domain.Interfaces.IDataRepository
    {
        /// <summary>
        /// Reads every row of dbo.subtipogastos into one dynamic record per row. On any exception
        /// it logs the message and rethrows, so an empty list means no rows.
        /// </summary>
        public List<ExpandoObject> getSubTipoGastos()
        {

            var listModel = new List<ExpandoObject>();

            try
            {

                using (var connection = new SqlConnection(connectionString))
                {

                    // Query
                    SqlCommand query = new SqlCommand(
                        "select * from dbo.subtipogastos",
                        connection);

                    // Connection
                    connection.Open();

                    // Data que recibe
                    SqlDataReader msg = query.ExecuteReader();
                    

                    if (msg.HasRows)
                    {
                        // Each record is added as soon as it is read; a failure partway through
                        // discards them.
                        while (msg.Read())
                        {
                            dynamic expandoDict = new ExpandoObject();
                            // Only these five columns are copied; getColum is asked for both
                            // idtipogasto and idtipogastos, so each row carries both names.
                            expandoDict.idsubtipogastos = getColum(msg, "idsubtipogastos");
                            expandoDict.descripcion = getColum(msg, "descripcion");
                            expandoDict.idtipogasto = getColum(msg, "idtipogasto");
                            expandoDict.idtipogastos = getColum(msg, "idtipogastos");
                            expandoDict.idproveedor = getColum(msg, "idproveedor");
                            listModel.Add(expandoDict);
                        }

                    }

                    // The using block closes the connection even when this line is skipped by an
                    // exception.
                    connection.Close();


                }
                return listModel;
            }
            catch (Exception e)
            {
                // Only e.Message is logged, not the stack trace.
                logs.Error("Exception en el repositorio : getSubTipoGastos() - " + e.Message);
                throw;
            }

        }
        /// <summary>
        /// Reads every row of dbo.configuracion with the cut-off start, cut-off end, next-day flag
        /// and reindexing values. The same rule holds: errors are logged and rethrown, so an
        /// empty list means no rows.
        /// </summary>
        public List<ExpandoObject> getConfiguracion()
        {

            var listModel = new List<ExpandoObject>();

            try
            {

                using (var connection = new SqlConnection(connectionString))
                {


                    // Query
                    SqlCommand query = new SqlCommand(
                        "select * from dbo.configuracion",
                        connection);

                    // Connection
                    connection.Open();

                    // Data que recibe
                    SqlDataReader msg = query.ExecuteReader();


                    if (msg.HasRows)
                    {
                        while (msg.Read())
                        {
                            dynamic expandoDict = new ExpandoObject();
                            expandoDict.cortezinicio = getColum(msg, "cortezinicio");
                            expandoDict.cortezfin = getColum(msg, "cortezfin");
                            expandoDict.cortezfindiasiguiente = getColum(msg, "cortezfindiasiguiente");
                            expandoDict.reindexado = getColum(msg, "reindexado");
                            listModel.Add(expandoDict);
                        }

                    }

                    connection.Close();


                }
                return listModel;
            }
            catch (Exception e)
            {
                
                logs.Error("Exception en el repositorio : getConfiguracion() - " + e.Message);
                throw;
            }

        }



    }
}
