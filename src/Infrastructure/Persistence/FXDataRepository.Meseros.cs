using FSevice.Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Dynamic;
using System.IO.Compression;
using System.Linq;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {
        /// <summary>
        /// Returns one dynamic record per row of meseros, with members named after the column
        /// names; an empty list means no rows, and a failure throws.
        /// </summary>
        public List<ExpandoObject> getMeseros()
        {
            List<ExpandoObject> expandoObjects = new List<ExpandoObject>();
            try
            {
                using (OleDbConnection connection = new OleDbConnection(connectionString))
                {
                    OleDbCommand command = new OleDbCommand("select * from meseros;", connection);
                    connection.Open();
                    OleDbDataReader reader = command.ExecuteReader();

                    // With no rows the list stays empty and is returned as is.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Members are set through the dynamic binder, so a misspelled member
                            // name here only shows up at runtime in the caller.
                            dynamic mesero = new ExpandoObject();
                            mesero.idmeserointerno = getColum(reader, "idmeserointerno");
                            mesero.idmesero = getColum(reader, "idmesero");
                            mesero.nombre = getColum(reader, "nombre");
                            mesero.contraseña = getColum(reader, "contraseña");
                            mesero.tipo = getColum(reader, "tipo");
                            mesero.fotografia = getColum(reader, "fotografia");
                            mesero.visible = getColum(reader, "visible");
                            mesero.idempresa = getColum(reader, "idempresa");
                            mesero.tipoacceso = getColum(reader, "tipoacceso");
                            mesero.capturarestringidamesas = getColum(reader, "capturarestringidamesas");
                            mesero.perfil = getColum(reader, "perfil");
                            mesero.monitormeserocolorfondo = getColum(reader, "monitormeserocolorfondo");
                            mesero.monitormeserocolorletra = getColum(reader, "monitormeserocolorletra");
                            mesero.accesoindicadormesas = getColum(reader, "accesoindicadormesas");
                            mesero.turnoabierto = getColum(reader, "turnoabierto");
                            mesero.comision = getColum(reader, "comision");
                            expandoObjects.Add(mesero);
                        }
                    }
                }
                // The reader is never disposed explicitly; disposing the connection ends it.
                return expandoObjects;
            }    
            catch (Exception)
            {

                // Any exception, including a failed open or a read error partway through, lands
                // here and is rethrown, so callers can tell a full result from a partial or empty
                // one.
                throw;
            }   
        }
    }
}
