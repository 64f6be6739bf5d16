/*
 * Loads every row of the formasdepago table over OLE DB and returns each row as a dynamic
 * ExpandoObject. getFormasPago opens a connection from connectionString and runs one select over
 * all columns. For each row it copies a fixed list of columns, through getColum, into members of a
 * new object, then adds that object to the result list. Callers must read the values by member
 * name, because no typed class describes the rows.
 */
namespace FService.Infrastructure.Persistence
{
    using System;
    using System.Data.OleDb;
    using System.ServiceProcess;
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using FSevice.Domain.Interfaces;
    using System.Dynamic;

    public partial class FXDataRepository : IDataRepository

    {
        /// <summary>
        /// Returns one ExpandoObject per row of formasdepago, with column values stored under fixed
        /// member names. An empty list means no rows; a failed read throws.
        /// </summary>
        public List<ExpandoObject> getFormasPago()
        { 
            // Created before the read starts, so a table with no rows yields an empty list rather
            // than null.
            List<ExpandoObject> result = new List<ExpandoObject>();

            try
            {

                // The using block closes the connection whether the read returns or throws; the
                // reader and command are not disposed separately.
                using (OleDbConnection conn = new OleDbConnection(connectionString))
                {
                    // select * fetches every column, but only the names read below reach the
                    // result, so a new column stays hidden until a matching assignment is added.
                    string qry = "select * from formasdepago;";
                    OleDbCommand cmd = new OleDbCommand(qry, conn);
                    // The connection must be open before ExecuteReader runs, because OLE DB
                    // refuses to execute a command on a closed connection.
                    conn.Open();
                    OleDbDataReader reader = cmd.ExecuteReader();
                    // When HasRows is false the loop is skipped and the empty list is returned.
                    if (reader.HasRows)
                    {

                        while (reader.Read())
                        {
                            // Declaring it dynamic lets each assignment below create a member at
                            // runtime. The member names become the dictionary keys that callers
                            // see through ExpandoObject's IDictionary<string, object> view.
                            dynamic line = new ExpandoObject ();
                            // Each call reads from the row the reader is on now. Every member is
                            // named after its column, except comisionreporte1.
                            line.idformadepago = this.getColum(reader, "idformadepago");
                            line.descripcion = this.getColum(reader, "descripcion");
                            line.tipo = this.getColum(reader, "tipo");
                            line.tipodecambio = this.getColum(reader, "tipodecambio");
                            line.solicitareferencia = this.getColum(reader, "solicitareferencia");
                            line.prioridadboton = this.getColum(reader, "prioridadboton");
                            line.cuentacontableimporte = this.getColum(reader, "cuentacontableimporte");
                            line.cuentacontablecomision = this.getColum(reader, "cuentacontablecomision");
                            line.cuentacontableivacomision = this.getColum(reader, "cuentacontableivacomision");
                            line.comision = this.getColum(reader, "comision");
                            line.visible = this.getColum(reader, "visible");
                            line.aceptapropina = this.getColum(reader, "aceptapropina");
                            line.subtipo = this.getColum(reader, "subtipo");
                            line.prefijo1 = this.getColum(reader, "prefijo1");
                            line.prefijo2 = this.getColum(reader, "prefijo2");
                            line.codigodeprefijoconsulta = this.getColum(reader, "codigodeprefijoconsulta");
                            line.codigodeprefijoacumred = this.getColum(reader, "codigodeprefijoacumred");
                            line.generapuntos = this.getColum(reader, "generapuntos");
                            line.formatoimpresion = this.getColum(reader, "formatoimpresion");
                            line.idfpagofiscal = this.getColum(reader, "idfpagofiscal");
                            line.pagoenlinea = this.getColum(reader, "pagoenlinea");
                            line.tipotarjeta = this.getColum(reader, "tipotarjeta");
                            line.imagen = this.getColum(reader, "imagen");
                            line.nofacturable = this.getColum(reader, "nofacturable");
                            // The member comisionreporte1 is filled from the column
                            // comisionreporte, so callers must use the member name, not the column
                            // name.
                            line.comisionreporte1 = this.getColum(reader, "comisionreporte");
                            line.comisionreporte2 = this.getColum(reader, "comisionreporte2");
                            line.tipoTarjetaBancaria = this.getColum(reader, "tipoTarjetaBancaria");
                            line.idtipodescuento = this.getColum(reader, "idtipodescuento");
                            line.idformapago_SAT = this.getColum(reader, "idformapago_SAT");
                            line.servicecode = this.getColum(reader, "servicecode");
                            line.leerbrazalete = this.getColum(reader, "leerbrazalete");
                            line.cargohabitacion_eg = this.getColum(reader, "cargohabitacion_eg");

                            // Each row gets its own new object, so entries in the list never share
                            // members.
                            result.Add(line);
                        }

                    }
                    return result;
                }
            }
            catch (Exception)
            {
                // Any exception, including a failed open, ends the read and is rethrown, so the
                // caller never receives a partial list.
                throw;
            }
        }
    }
}
