using Microsoft.VisualBasic.CompilerServices;
namespace bin2pal
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class Form1 : System.Windows.Forms.Form
    {

        // Form は、コンポーネント一覧に後処理を実行するために
        // dispose をオーバーライドします。
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // メイン プログラムで必要です
        private System.ComponentModel.IContainer components;

        [System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
        {
            this.VScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.TextBox1 = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // VScrollBar1
            // 
            this.VScrollBar1.LargeChange = 1;
            this.VScrollBar1.Location = new System.Drawing.Point(537, 9);
            this.VScrollBar1.Name = "VScrollBar1";
            this.VScrollBar1.Size = new System.Drawing.Size(18, 242);
            this.VScrollBar1.TabIndex = 0;
            // 
            // TextBox1
            // 
            this.TextBox1.Location = new System.Drawing.Point(12, 9);
            this.TextBox1.Name = "TextBox1";
            this.TextBox1.Size = new System.Drawing.Size(67, 19);
            this.TextBox1.TabIndex = 2;
            // 
            // Label1
            // 
            this.Label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label1.Location = new System.Drawing.Point(126, 9);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(67, 19);
            this.Label1.TabIndex = 3;
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Form1
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(562, 307);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.TextBox1);
            this.Controls.Add(this.VScrollBar1);
            this.Name = "Form1";
            this.Text = "bin2pal";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
