/*
 * Reads every row of the turnos table over OleDb and returns each as an ExpandoObject whose
 * properties are the row's columns as strings. getTurnos opens its own connection per call and
 * hands each field to one of two helpers, which turn a missing column into null instead of an
 * exception. Date columns go through getColumDate, which reparses the text and rewrites it in one
 * fixed 24-hour format.
 */
using FSevice.Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Dynamic;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {

        public List<ExpandoObject> getTurnos()
        {
            List<ExpandoObject> turnos = new List<ExpandoObject>();
            try
            {
                // The using block closes the connection when the loop ends or an exception leaves
                // it.
                using (OleDbConnection db = new OleDbConnection(this.connectionString))
                {
                    OleDbCommand cmd = new OleDbCommand(@"select * from turnos;", db);
                    db.Open();
                    OleDbDataReader rs = cmd.ExecuteReader();
                    // An empty table skips the loop, so the caller gets an empty list, not null.
                    if (rs.HasRows)
                    {
                        while (rs.Read())
                        {
                            dynamic turn = new ExpandoObject();
                            turn.idturnointerno = this.getColum(rs, "idturnointerno");
                            turn.idturno = this.getColum(rs, "idturno");
                            turn.fondo = this.getColum(rs, "fondo");
                            turn.apertura = this.getColumDate(rs, "apertura");
                            turn.cierre = this.getColumDate(rs, "cierre");
                            // This property name differs from its column name, so consumers read
                            // idestacion while the table holds estacion.
                            turn.idestacion = this.getColum(rs, "estacion");
                            turn.cajero = this.getColum(rs, "cajero");
                            turn.efectivo = this.getColum(rs, "efectivo");
                            turn.tarjeta = this.getColum(rs, "tarjeta");
                            turn.vales = this.getColum(rs, "vales");
                            turn.credito = this.getColum(rs, "credito");
                            turn.procesadoweb = this.getColum(rs, "procesadoweb");
                            turn.idempresa = this.getColum(rs, "idempresa");
                            turn.enviadoacentral = this.getColum(rs, "enviadoacentral");
                            turn.fechaenviado = this.getColum(rs, "fechaenviado");
                            turn.usuarioenvio = this.getColum(rs, "usuarioenvio");
                            turn.offline = this.getColum(rs, "offline");
                            turn.enviadoaf = this.getColum(rs, "enviadoaf");
                            turn.corte_enviado = this.getColum(rs, "corte_enviado");
                            turn.eliminartemporalesencierre = this.getColum(rs, "eliminartemporalesencierre");
                            turn.idmesero = this.getColum(rs, "idmesero");
                            turnos.Add(turn);
                        }
                    }

                }
                return turnos;
            }catch(Exception ex)
            {
                // Any failure, including open, query or a read part-way, is rethrown instead of
                // returning the records added so far, so callers never take a partial list for a
                // complete one.
                throw;
            }
        }




        /// <summary>
        /// Returns the column as "yyyy-MM-dd HH:mm:ss" text, or null when the column is absent or
        /// its text cannot be parsed as a date.
        /// </summary>
        private string getColumDate(OleDbDataReader rs, string colum)
        {
            string date = null;
            try
            {
                // Lowercase day markers are uppercased before parsing with the current culture; a
                // value read as 2:15 in the afternoon comes out with the time part "14:15:00".
                date = Convert.ToDateTime(rs[colum].ToString().Replace("a.m", "A.M").Replace("p.m", "P.M")).ToString("yyyy-MM-dd HH:mm:ss");
                Console.WriteLine(date);
            }
            catch (IndexOutOfRangeException iex)
            {
                // No such column in the result set.
                date = null;
            }
            catch (FormatException fex)
            {
                // The text is not a date the current culture can parse.
                date = null;
            }

            return date;
        }

        /// <summary>
        /// Every value, numeric or not, comes back as its ToString text, so callers must convert
        /// types themselves.
        /// </summary>
        private string getColum(OleDbDataReader rs, string column)
        {
            try
            {
                return rs[column].ToString();
            }
            catch (IndexOutOfRangeException iex)
            {
                return null;
            }
        }
    }
}
