using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SimCtrlLib {
  public partial class SimCtrl : UserControl {

    // Required designer variable.
    private System.ComponentModel.IContainer components = null;

    /// Clean up any resources being used.
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// Required method for Designer support - do not modify the contents of this method with the code editor.
    private void InitializeComponent() {
        this.SuspendLayout();
        // 
        // SimCtrl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
        this.Name = "SimCtrl";
        this.Size = new System.Drawing.Size(220, 501);
        this.ResumeLayout(false);

    }
    #endregion

  }
}
