namespace GarviZo
{
    partial class FrmBilancioPrevisione
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// I controlli sono quelli del piano dei conti finanziario da cui deriva
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrmBilancioPrevisione
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FrmBilancioPrevisione";
            this.Text = "Bilancio di previsione";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
