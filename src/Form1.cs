/*
 * Shows a dropped file's bytes as two 16×16 grids of colour swatches, one 512-byte page at a time.
 * The Load handler reads a lookup table from a text file beside the executable and builds the 512
 * labels. A drop reads the whole file into a byte array, sets the scroll range and draws page 0.
 * Each scroll change redraws the page, and pressing Enter in the text box scrolls to the page
 * holding a typed hex offset. If the table file is missing, Load returns before the labels exist,
 * and redraws then stop after updating the offset text.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
namespace bin2pal
{
    public partial class Form1
    {
        /// <summary>
        /// Handlers are wired before InitializeComponent, which assigns the control properties
        /// below; their setters hook the control events.
        /// </summary>
        public Form1()
        {
            this.DragDrop += new DragEventHandler(Form1_DragDrop);
            Load += new EventHandler(Form1_Load);
            this.DragEnter += new DragEventHandler(Form1_DragEnter);

            //色の階調テーブル
            webalf = new byte[] { 0x0, 0x24, 0x49, 0x6D, 0x92, 0xB6, 0xDB, 0xFF };

            // The colour table is looked up in the executable's own folder, not in the working
            // directory.
            strPAT = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            InitializeComponent();
        }

        internal virtual VScrollBar VScrollBar1
        {
            get
            {
                return _VScrollBar1;
            }

            // Replacing the control moves the handler: it is unhooked from the old instance and
            // hooked to the new one. A null value leaves the handler attached to nothing.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler val = VScrollBar1_ValueChanged;
                if (_VScrollBar1 != null)
                {
                    _VScrollBar1.ValueChanged -= val;
                }

                _VScrollBar1 = value;
                if (_VScrollBar1 != null)
                {
                    _VScrollBar1.ValueChanged += val;
                }
            }
        }

        internal virtual TextBox TextBox1
        {
            get
            {
                return _TextBox1;
            }

            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            set
            {
                KeyEventHandler val = TextBox1_KeyDown;
                if (_TextBox1 != null)
                {
                    _TextBox1.KeyDown -= val;
                }

                _TextBox1 = value;
                if (_TextBox1 != null)
                {
                    _TextBox1.KeyDown += val;
                }
            }
        }

        internal virtual Label Label1
        {
            get
            {
                return _Label1;
            }

            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        [AccessedThroughProperty("VScrollBar1")]
        private VScrollBar _VScrollBar1;
        [AccessedThroughProperty("TextBox1")]
        private TextBox _TextBox1;
        [AccessedThroughProperty("Label1")]
        private Label _Label1;
        /// <summary>
        /// Left and right swatch grids, 256 labels each, indexed row * 16 + column; both stay null
        /// until Load finds the table file.
        /// </summary>
        Label[] palA;
        Label[] palB;
        /// <summary>
        /// Bytes of the last dropped file, or 512 zero bytes if reading it failed.
        /// </summary>
        byte[] bytbin;
        /// <summary>
        /// Lines of the colour table, matched by Num2RGB.
        /// </summary>
        string[] inf;
        /// <summary>
        /// Eight brightness levels; a digit 0 to 7 from the table picks one per channel.
        /// </summary>
        byte[] webalf;
        string strPAT;

        private void Form1_Load(object sender, EventArgs e)
        {
            //RGBテーブルをロード
            string strDAT = "";
            string strTBL = strPAT + "\\rgb2pal.txt";
            if (!(File.Exists(strTBL)))
            {
                return;
            }
            StreamReader srSTR = null;
            try
            {
                // A read failure is swallowed, which leaves strDAT empty, so no lookup matches and
                // every swatch turns black.
                srSTR = new StreamReader(strTBL, Encoding.GetEncoding("Shift_JIS"));
                strDAT = srSTR.ReadToEnd();
                srSTR.Close();
            }
            catch (Exception)
            {
                if (srSTR != null)
                {
                    srSTR.Close();
                }
            }
            inf = Strings.Split(strDAT, Constants.vbCrLf);

            //ラベルを格納する配列を作る
            palA = new Label[256];
            palB = new Label[256];

            //ラベルを256個作る
            checked
            {
                // Each grid cell is 16 pixels, so a 16×16 grid spans 256 pixels; the scroll bar at
                // x = 272 sits between the grids.
                for (int y = 0; y <= 15; y++)
                {
                    for (int x = 0; x <= 15; x++)
                    {
                        //ラベルを作る
                        palA[y * 16 + x] = new Label();
                        AddLabel(ref palA[y * 16 + x], y, x, true);
                        palB[y * 16 + x] = new Label();
                        AddLabel(ref palB[y * 16 + x], y, x, false);
                    }
                }
            }

            //スクロールバーの位置と高さ
            VScrollBar1.Left = 272;
            VScrollBar1.Top = 32;
            VScrollBar1.Height = 256;
            //テキストボックス
            TextBox1.Left = 16;
            TextBox1.Top = 8;
            //ラベル
            Label1.Left = VScrollBar1.Left + 16;
            Label1.Top = 8;
        }

        /// <summary>
        /// Lbl is passed by ref so that the new label created here is the one stored in the array
        /// slot and added to the form.
        /// </summary>
        private void AddLabel(ref Label Lbl, int idx1, int idx2, bool bolLFT)
        {
            Lbl = new Label();
            //ラベルの設定
            Lbl.Visible = true;     //表示
            Lbl.AutoSize = false;   //自動サイズ調整
            //ラベルの座標,幅,高さを指定
            checked
            {
                Lbl.Top = 32 + idx1 * 16;
                Lbl.Left = 16 + idx2 * 16;
                // The right grid is shifted by 16 + 256, so it starts at x = 288, just past the
                // scroll bar.
                if (!bolLFT)
                    Lbl.Left += 16 + 256;
                Lbl.Width = 16;
                Lbl.Height = 16;
            }
            Lbl.BackColor = Color.Black;  //背景色の設定
            //コントロールに追加
            Controls.Add(Lbl);  //フォームにコントロールを追加する
        }

        private void Form1_DragDrop(object sender, DragEventArgs e)
        {
            string[] strFNM = (string[])e.Data.GetData(DataFormats.FileDrop);
            checked
            {
                // Only the first dropped path is used.
                if (strFNM.Length == 0)
                {
                    return;
                }
                if (Operators.CompareString(strFNM[0], "", false) == 0)
                {
                    return;
                }
                //ファイルを開く
                long ln;
                FileStream FS = null;
                try
                {
                    FS = new FileStream(strFNM[0], FileMode.Open, FileAccess.Read);
                    // The whole file is loaded into memory, one ReadByte call per byte.
                    ln = FS.Length - 1L;
                    //配列にセット
                    bytbin = new byte[(int)(ln + 1L)];
                    for (long i = 0L; i <= ln; i++)
                    {
                        bytbin[(int)i] = (byte)FS.ReadByte();
                    }
                    FS.Close();
                }
                catch (Exception)
                {
                    if (FS != null)
                    {
                        FS.Close();
                    }
                    // Any failure, including a file too large for one array, still leaves a page
                    // of zeros to draw, and the title below still shows the name.
                    bytbin = new byte[512];
                }
                //タイトルバーに表示
                this.Text = strFNM[0];
                //スクロールバーの設定
                // Pages are counted from the last byte index, so a 1024-byte file gives round(1023
                // / 512) = 2 as the maximum.
                VScrollBar1.Maximum = (int)Math.Round(Information.UBound(bytbin, 1) / 512d);
                // The file opens at its first page; the page is drawn here too, since ValueChanged
                // does not fire when the value stays the same.
                VScrollBar1.Value = 0;
                VScrollBar1_ValueChanged(VScrollBar1, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Copy is offered only when the first dropped path is an existing file; otherwise the
        /// effect stays at its default and the form refuses the drop.
        /// </summary>
        private void Form1_DragEnter(object sender, DragEventArgs e)
        {
            if (!(e.Data.GetDataPresent(DataFormats.FileDrop)))
            {
                return;
            }
            string[] strFNM = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (strFNM.Length == 0)
            {
                return;
            }
            if (!(File.Exists(strFNM[0])))
            {
                return;
            }
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Redraws both grids from the page at Value * 512. The text box shows that offset in hex,
        /// and the label shows the next offset, where the right grid starts.
        /// </summary>
        private void VScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            Color co;
            //オフセット位置を求める
            int value = VScrollBar1.Value;
            long cnt = checked(value * 512);
            TextBox1.Text = Conversion.Hex(cnt);
            Label1.Text = Conversion.Hex(checked(cnt + 1));
            //ラベルが作られていなければ終了
            if (palA == null || palB == null)
            {
                return;
            }
            //ラベルに色を設定する
            string str1;
            checked
            {
                // For each cell, the grid pass tate, row port and column num read the bytes at cnt
                // + tate + port*32 + num*2 and the one after. With cnt = 0, port = 1 and num = 3,
                // the left grid uses bytes 38 and 39, and the right grid uses 39 and 40, one byte
                // later. The last right-hand cell reads byte cnt + 512, the first byte of the next
                // page.
                for (int tate = 0; tate <= 1; tate++)
                {
                    for (int port = 0; port <= 15; port++)
                    {
                        for (int num = 0; num <= 15; num++)
                        {
                            // An index past the end of the file, no file loaded yet, a missing
                            // table match, or a digit above 7 all end up in the catch, which
                            // paints the cell black.
                            try
                            {
                                //RGBに変換
                                str1 = HexX(bytbin[(int)(cnt + tate + port * 32 + num * 2)]) + HexX(bytbin[(int)(cnt + tate + port * 32 + num * 2 + 1)]);
                                str1 = Num2RGB(str1);
                                //パレットの色に変換する
                                int intR = Conversions.ToInteger(Strings.Mid(str1, 1, 1));
                                int intG = Conversions.ToInteger(Strings.Mid(str1, 2, 1));
                                int intB = Conversions.ToInteger(Strings.Mid(str1, 3, 1));
                                // Each digit indexes the 8-step level table, so "725" becomes
                                // (0xFF, 0x49, 0xB6).
                                co = Color.FromArgb(webalf[intR], webalf[intG], webalf[intB]);
                            }
                            catch (Exception)
                            {
                                co = Color.Black;
                            }
                            if (tate == 0)
                            {
                                palA[port * 16 + num].BackColor = co;
                            }
                            else
                            {
                                palB[port * 16 + num].BackColor = co;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pads to two upper-case hex digits, so 10 gives "0A", and two bytes 0x12, 0xAB form the
        /// key "12AB".
        /// </summary>
        private string HexX(int num)
        {
            string rtn = Conversion.Hex(num);
            if (Strings.Len(rtn) == 1)
            {
                return "0" + rtn;
            }
            else
            {
                return rtn;
            }
        }

        /// <summary>
        /// Returns the first table line whose characters 5 to 8 equal the key, compared
        /// case-sensitively; the caller reads that line's first three characters as colour digits.
        /// The final element of inf, such as the empty string after a trailing CRLF, is never
        /// searched.
        /// </summary>
        private string Num2RGB(string Num)
        {
            //リソースのテーブルから探して返す
            checked
            {
                int last = Information.UBound(inf, 1) - 1;
                for (int i = 0; i <= last; i++)
                {
                    if (Operators.CompareString(Strings.Mid(inf[i], 5, 4), Num, false) == 0)
                    {
                        return inf[i];
                    }
                }
            }
            //見つからなかったら黒く塗りつぶす
            return "000";
        }

        /// <summary>
        /// The typed text is read as hex, so "3FF" is 1023, and 1023 / 512 = 1.998 truncates to
        /// page 1. Invalid text, or a page past the scroll bar's Maximum, throws and is ignored,
        /// which leaves the view unchanged. Empty text becomes "&amp;H0" and jumps to page 0.
        /// </summary>
        private void TextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                return;
            }
            checked
            {
                try
                {
                    VScrollBar1.Value = (int)Conversion.Fix(Conversions.ToLong("&H0" + TextBox1.Text) / 512d);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
