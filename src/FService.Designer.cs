namespace FService
{
    partial class FService
    {
        /// <summary> 
        /// Die Variable für erforderlichen Designer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		public System.Timers.Timer routine;

        #region Vom Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.routine = new System.Timers.Timer();
            ((System.ComponentModel.ISupportInitialize)(this.routine)).BeginInit();
            // 
            // routine
            // 
            this.routine.Enabled = true;
            this.routine.Interval = 300000;
            this.routine.Elapsed += new System.Timers.ElapsedEventHandler(this.routine_Elapsed);
            // 
            // FService
            // 
            this.CanPauseAndContinue = true;
            this.ServiceName = "Fixe Service";
            ((System.ComponentModel.ISupportInitialize)(this.routine)).EndInit();

        }

        #endregion
    }
}
