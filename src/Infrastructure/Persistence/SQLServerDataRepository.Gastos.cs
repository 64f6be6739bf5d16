using FSevice.Domain.Interfaces;
using FService.Domain.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        #region Obtner Gastos

        /// <summary>
        /// Reads expense rows with fecha strictly between ini and fin, both ends excluded, each
        /// with its detail movements under gastosmovtos. On any exception the error is logged and
        /// rethrown, so a partial list is never returned as a complete one.
        /// </summary>
        public List<ExpandoObject> getGastos(DateTime ini,DateTime fin)
        {
            List<ExpandoObject> lstgastos = new List<ExpandoObject>();
            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    // Both bounds use strict comparisons, so a row stamped exactly at ini or fin
                    // is never returned.
                    SqlCommand command = new SqlCommand(
                    "select * from gastos where fecha > @from and fecha < @to ;", connection){
                        Parameters ={
                                {"@from",SqlDbType.DateTime},
                    }};
                    command.Parameters["@from"].Value = ini;
                    command.Parameters.Add("@to", SqlDbType.DateTime);
                    command.Parameters["@to"].Value = fin;

                    connection.Open();
                    SqlDataReader Reader;
                    Reader = command.ExecuteReader();
                    
                    // With no matching rows the loop is skipped and an empty list is returned,
                    // never null.
                    if (Reader.HasRows)
                    {
                        while (Reader.Read())
                        {
                            dynamic newObject = new ExpandoObject();

                            newObject.idgasto = getColum(Reader, "idgasto");
                            newObject.fecha = getColumDate(Reader, "fecha");
                            newObject.idcuentacontable = getColum(Reader, "idcuentacontable");
                            newObject.referencia = getColum(Reader, "referencia");
                            newObject.descuento = getColum(Reader, "descuento");
                            newObject.usuario = getColum(Reader, "usuario");
                            newObject.cancelado = getColum(Reader, "cancelado");
                            newObject.usuariocancelo = getColum(Reader, "usuariocancelo");
                            newObject.idcompra = getColum(Reader, "idcompra");
                            newObject.Idtipogasto = getColum(Reader, "Idtipogasto");
                            newObject.idempresa = getColum(Reader, "idempresa");
                            newObject.idsubtipogastos = getColum(Reader, "idsubtipogastos");
                            newObject.observaciones = getColum(Reader, "observaciones");
                            newObject.tipodemovimiento = getColum(Reader, "tipodemovimiento");
                            newObject.enviadoacentral = getColum(Reader, "enviadoacentral");
                            newObject.editadosucursal = getColum(Reader, "editadosucursal");
                            newObject.foliofactura = getColum(Reader, "foliofactura");
                            newObject.idgastocentral = getColum(Reader, "idgastocentral");
                            newObject.idproveedor = getColum(Reader, "idproveedor");
                            newObject.folio = getColum(Reader, "folio");
                            newObject.EnviadoAF = getColum(Reader, "EnviadoAF");
                            newObject.IntentoEnvioAF = getColum(Reader, "IntentoEnvioAF");

                            // Detail movements are fetched once per expense row, while this reader
                            // is still open. If idgasto is null or not an integer, int.Parse
                            // throws, and the catch logs and rethrows it.
                            newObject.gastosmovtos = getGastosMovs(int.Parse(Reader["idgasto"].ToString()));

                            // The row is added only after its details load.
                            lstgastos.Add(newObject);

                        }
                    }
                    connection.Close();

                    return lstgastos;
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the exception is rethrown.
                logs.Error("Exception en el repositorio : getGastos() - " + ex.Message);
                throw;
            }
        }

        #endregion
    }
}
