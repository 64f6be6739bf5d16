// folder file structure for entities
namespace FSevice.Domain.Entities
{
    /// <summary>
    /// Holds one int per table for MigrateData to check. Any value above zero makes it read and
    /// send that table, while zero or a negative value skips it, so a default-constructed instance
    /// requests nothing.
    /// </summary>
    public class RequestEntity
    {
        /// <summary>
        /// Declaration order has no effect: MigrateData checks these flags in its own fixed order.
        /// </summary>
        public int almacenes { get; set; }
        public int areas_restaurant { get; set; }
        public int areas { get; set; }
        public int bitacorasistena { get; set; }
        public int cheques_detalles_temp { get; set; }
        public int cheques_detalles { get; set; }
        public int cheques_temp { get; set; }
        public int cheques { get; set; }
        public int compras { get; set; }
        public int costos { get; set; }
        public int formas_pago { get; set; }
        public int gastos { get; set; }
        public int grupos { get; set; }
        public int gruposi_clasificacion { get; set; }
        public int gruposi { get; set; }
        public int insumos { get; set; }
        public int insumosdetalle { get; set; }
        public int insumospresentaciones { get; set; }
        public int insumopresentaciondetalle { get; set; }
        public int meseros { get; set; }
        public int movsinv { get; set; }
        public int movtosalmacen { get; set; }
        public int productos { get; set; }
        public int productosdetalle { get; set; }
        public int stockinsumos { get; set; }
        public int tipodescuento { get; set; }
        public int cancela { get; set; }
        public int cancelatmp { get; set; }
        public int tipogastos { get; set; }
        public int configuracion { get; set; }
        public int horariosturnos { get; set; }
        public int turnos { get; set; }
        /// <summary>
        /// The two kpi flags are sent with the same label "kpis" and differ only in endpoint name.
        /// </summary>
        public int kpi_mov_almacen { get; set; }
        public int kpi_mov_inventario { get; set; }
        public int subtipogastos { get; set; }
        public int movscaja { get; set; }
        /// <summary>
        /// The only camel-cased flag; it drives the set_cashMovsType send, which takes no date
        /// range.
        /// </summary>
        public int movsCashType { get; set; }
    }
}
