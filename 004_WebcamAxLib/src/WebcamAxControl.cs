/*
 * Wraps one ActiveX control in a WinForms user control, with the constructor building it and
 * restoring its saved OCX state from embedded resources between BeginInit and EndInit.
 */
using System.Windows.Forms;
using System.ComponentModel;
using AxMyActiveXLib;

namespace WebcamAxLib
{
    public class WebcamAxControl : UserControl
    {
        public WebcamAxControl()
        {
            InitializeComponent();
        }

        // すべての使用されたリソースをクリーンアップします。
        protected override void Dispose(bool disposing)
        {
            // Child controls, including the ActiveX host, are disposed by the base call rather
            // than here.
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // InitializeComponent メソッドをさらに変更しないでください。
        private IContainer components = null;

        private void InitializeComponent()
        {
            this.axMyActiveX1 = new AxMyActiveXLib.AxMyActiveX();
            ((System.ComponentModel.ISupportInitialize)(this.axMyActiveX1)).BeginInit();
            this.SuspendLayout();

            this.axMyActiveX1.Enabled = true;
            this.axMyActiveX1.Location = new System.Drawing.Point(0, 0);
            this.axMyActiveX1.Name = "axMyActiveX1";
            
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebcamAxControl));
            this.axMyActiveX1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMyActiveX1.OcxState")));
            this.axMyActiveX1.Size = new System.Drawing.Size(341, 213);
            this.axMyActiveX1.TabIndex = 0;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axMyActiveX1);
            this.Name = "WebcamAxControl";
            this.Size = new System.Drawing.Size(341, 216);
            ((System.ComponentModel.ISupportInitialize)(this.axMyActiveX1)).EndInit();
            this.ResumeLayout(false);
        }

        private AxMyActiveXLib.AxMyActiveX axMyActiveX1;
    }
}
