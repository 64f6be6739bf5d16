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
            List<ExpandoObject> result = new List<ExpandoObject>();

            try
            {

                // The using block closes the connection whether the read returns or throws; the
                // reader and command are not disposed separately.
                using (OleDbConnection conn = new OleDbConnection(connectionString))
                {
                    string qry = "select * from formasdepago;";
                    OleDbCommand cmdll = new OleDbCommand(qry, conn);
                    conn.Open();
                    OleDbDataReader drll = cmdll.ExecuteReader();
                    // With no rows the loop is skipped and the empty list is returned.
                    if (drll.HasRows)
                    {

                        while (drll.Read())
                        {
                            // Members are added in this order, which is also the key order when
                            // the object is serialized with Newtonsoft.Json.
                            dynamic line = new ExpandoObject ();
                            line.idformadepago = this.getColum(drll, "idformadepago");
                            line.descripcion = this.getColum(drll, "descripcion");
                            line.tipo = this.getColum(drll, "tipo");
                            line.tipodecambio = this.getColum(drll, "tipodecambio");
                            line.solicitareferencia = this.getColum(drll, "solicitareferencia");
                            line.prioridadboton = this.getColum(drll, "prioridadboton");
                            line.cuentacontableimporte = this.getColum(drll, "cuentacontableimporte");
                            line.cuentacontablecomision = this.getColum(drll, "cuentacontablecomision");
                            line.cuentacontableivacomision = this.getColum(drll, "cuentacontableivacomision");
                            line.comision = this.getColum(drll, "comision");
                            line.visible = this.getColum(drll, "visible");
                            line.aceptapropina = this.getColum(drll, "aceptapropina");
                            line.subtipo = this.getColum(drll, "subtipo");
                            line.prefijo1 = this.getColum(drll, "prefijo1");
                            line.prefijo2 = this.getColum(drll, "prefijo2");
                            line.codigodeprefijoconsulta = this.getColum(drll, "codigodeprefijoconsulta");
                            line.codigodeprefijoacumred = this.getColum(drll, "codigodeprefijoacumred");
                            line.generapuntos = this.getColum(drll, "generapuntos");
                            line.formatoimpresion = this.getColum(drll, "formatoimpresion");
                            line.idfpagofiscal = this.getColum(drll, "idfpagofiscal");
                            line.pagoenlinea = this.getColum(drll, "pagoenlinea");
                            line.tipotarjeta = this.getColum(drll, "tipotarjeta");
                            line.imagen = this.getColum(drll, "imagen");
                            line.nofacturable = this.getColum(drll, "nofacturable");
                            // The member name differs from the column here: column
                            // "comisionreporte" is exposed as comisionreporte1 so it pairs with
                            // comisionreporte2. Renaming either side changes what consumers see.
                            line.comisionreporte1 = this.getColum(drll, "comisionreporte");
                            line.comisionreporte2 = this.getColum(drll, "comisionreporte2");
                            line.tipoTarjetaBancaria = this.getColum(drll, "tipoTarjetaBancaria");
                            line.idtipodescuento = this.getColum(drll, "idtipodescuento");
                            line.idformapago_SAT = this.getColum(drll, "idformapago_SAT");
                            line.servicecode = this.getColum(drll, "servicecode");
                            line.leerbrazalete = this.getColum(drll, "leerbrazalete");
                            line.cargohabitacion_eg = this.getColum(drll, "cargohabitacion_eg");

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
