/*
 * xUnit tests drive the bin2pal main form as a user would. Each test gets a fresh TestForm and its
 * own temp folder, writes files of repeated byte pairs, and drops them through the form's
 * protected drag handlers. It then checks the title, the scroll bar, the two offset fields and the
 * colours of the two 256-swatch grids. TestForm finds controls by name and splits the swatch
 * labels by whether they sit left of the scroll bar. Dispose closes the form and deletes the
 * folder with its contents.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace bin2pal.Tests
{
    // Form1 as the program runs it, with the drag events raised as Windows raises them.
    class TestForm : Form1
    {
        public TestForm() { Show(); }
        public ScrollBar Bar => (ScrollBar)Controls["VScrollBar1"];
        public TextBox Box => (TextBox)Controls["TextBox1"];
        public Label Offset => (Label)Controls["Label1"];
        /// <summary>
        /// Every label except the offset label counts as a swatch, and ordering by Top then Left
        /// puts the cells in reading order, row by row.
        /// </summary>
        Label[] Swatches(bool left) => Controls.OfType<Label>().Where(l => l != Offset && l.Left < Bar.Left == left)
            .OrderBy(l => l.Top).ThenBy(l => l.Left).ToArray();
        public Color[] LeftGrid => Swatches(true).Select(l => l.BackColor).ToArray();
        public Color[] RightGrid => Swatches(false).Select(l => l.BackColor).ToArray();

        /// <summary>
        /// The data holds a one-path FileDrop array, the allowed effects are All and Effect starts
        /// as None, so DragIn reports whatever OnDragEnter sets.
        /// </summary>
        static DragEventArgs Drag(string file) =>
            new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
        public DragDropEffects DragIn(string file) { var e = Drag(file); OnDragEnter(e); return e.Effect; }
        public void Drop(string file) => OnDragDrop(Drag(file));

        public void Type(string text)
        {
            Box.Text = text;
            Press(Box, Keys.Return);
        }

        /// <summary>
        /// OnKeyDown is protected on Control, so reflection raises KeyDown on any control, bar or
        /// text box, without a real keystroke.
        /// </summary>
        public static void Press(Control target, Keys key) =>
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(target, new object[] { new KeyEventArgs(key) });
    }

    public class Form1Tests : IDisposable
    {
        static readonly Color Black = Color.FromArgb(0, 0, 0), Red = Color.FromArgb(0xFF, 0, 0), Blue = Color.FromArgb(0, 0, 0xFF);
        readonly TestForm form = new TestForm();
        /// <summary>
        /// A random name keeps each test's files apart, since xUnit builds a new class instance for
        /// every test.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public Form1Tests() { Directory.CreateDirectory(dir); }
        public void Dispose() { form.Dispose(); Directory.Delete(dir, true); }

        // A file of the given size, the byte pair (hi, lo) repeated from offset 'from' to its end.
        string File(string name, int size, byte hi, byte lo, int from = 0)
        {
            var bytes = new byte[size];
            // Bytes before 'from' stay zero; with from 0x400, hi 0x00 and lo 0x0E, byte 0x400 is
            // 0x00 and byte 0x401 is 0x0E.
            for (int i = from; i < size; i++) bytes[i] = (i - from) % 2 == 0 ? hi : lo;
            string path = Path.Combine(dir, name);
            System.IO.File.WriteAllBytes(path, bytes);
            return path;
        }

        static void All(Color expected, IEnumerable<Color> cells, int count = 256)
        {
            Assert.Equal(Enumerable.Repeat(expected.ToArgb(), count), cells.Select(c => c.ToArgb()));
        }

        static void Is(Color expected, Color actual) => Assert.Equal(expected.ToArgb(), actual.ToArgb());

        [Fact]
        public void StartShowsTheFieldsAndTwoBlackGrids()
        {
            Assert.Equal("bin2pal", form.Text);
            Assert.NotNull(form.Box);
            Assert.NotNull(form.Offset);
            All(Black, form.LeftGrid);
            All(Black, form.RightGrid);
        }

        [Fact]
        public void DropOpensTheFileAtItsFirstPage()
        {
            string a = File("a.bin", 16384, 0x0A, 0x4E);
            Assert.Equal(DragDropEffects.Copy, form.DragIn(a));
            form.Drop(a);
            Assert.Equal(a, form.Text);
            // Pages step by 0x200 bytes, as the scrolling test shows, so 16384 bytes give 16384 /
            // 0x200 = 32.
            Assert.Equal(32, form.Bar.Maximum);
            Assert.Equal(0, form.Bar.Value);
            Assert.Equal("0", form.Box.Text);
            All(Color.FromArgb(0xFF, 0x49, 0xB6), form.LeftGrid);   // 0A4E is "725"
            All(Black, form.RightGrid);                             // 4E0A is in no line of the table

            // A second file, dropped while page 0 shows, is drawn all the same.
            form.Drop(File("b.bin", 16384, 0x00, 0x0E));
            All(Red, form.LeftGrid);
            All(Blue, form.RightGrid);

            // A file under one page leaves page 0, and a larger file dropped after it opens.
            form.Drop(File("tiny.bin", 100, 0x00, 0x0E));
            Assert.Equal(0, form.Bar.Maximum);
            Assert.Equal(0, form.Bar.Value);
            // 100 bytes make 50 two-byte words, so cells 0 to 49 are filled and cell 50 onward
            // stays black.
            Is(Red, form.LeftGrid[49]);
            Is(Black, form.LeftGrid[50]);
            form.Drop(a);
            Assert.Equal(32, form.Bar.Maximum);
            All(Color.FromArgb(0xFF, 0x49, 0xB6), form.LeftGrid);
        }

        [Fact]
        public void ScrollingShowsThePageAndTheWordsOneByteLater()
        {
            form.Drop(File("c.bin", 0x600, 0x00, 0x0E, 0x400));
            // Value 2 times 0x200 gives offset 0x400, where the data starts, and the right grid
            // reads from 0x401, seeing the pairs as (0x0E, 0x00).
            form.Bar.Value = 2;
            Assert.Equal("400", form.Box.Text);
            Assert.Equal("401", form.Offset.Text);
            All(Red, form.LeftGrid);
            All(Blue, form.RightGrid.Take(255), 255);
            Is(Black, form.RightGrid[255]);   // its second byte lies past the end of the file

            // End on the scroll bar reaches the last page.
            TestForm.Press(form.Bar, Keys.End);
            // For 0x600 bytes End lands on 3, offset 0x600, which is the file's end.
            Assert.Equal(3, form.Bar.Value);
            Assert.Equal("600", form.Box.Text);
        }

        [Fact]
        public void EnterJumpsToThePageThatHoldsTheOffset()
        {
            form.Drop(File("d.bin", 16384, 0x00, 0x0E));
            // 0x5FF falls in the page 0x400 to 0x5FF, so the bar moves to 2. The non-hex "zz" and
            // the out-of-range FFFFFF must both leave it there.
            form.Type("5FF");
            Assert.Equal(2, form.Bar.Value);
            form.Type("zz");
            form.Type("FFFFFF");
            Assert.Equal(2, form.Bar.Value);
        }

        [Fact]
        public void FoldersAreRefusedAndAnUnreadableFileShowsABlankPage()
        {
            // A folder must be refused at drag enter. Dropping it anyway still retitles the form
            // and blanks both grids.
            Assert.Equal(DragDropEffects.None, form.DragIn(dir));
            form.Drop(File("e.bin", 16384, 0x00, 0x0E));
            form.Drop(dir);
            Assert.Equal(dir, form.Text);
            Assert.Equal(1, form.Bar.Maximum);
            All(Black, form.LeftGrid);
            All(Black, form.RightGrid);
        }
    }
}
