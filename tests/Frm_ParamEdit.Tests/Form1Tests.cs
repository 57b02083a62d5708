/*
 * Drives Form1 end to end under xUnit: each test builds a fresh window over copies of two sample
 * files in a temporary folder, works it through menu items, key, drop and mouse handlers, and
 * checks grid cells, private fields and the files on disk. Private fields, handlers and the static
 * ParamGetValue are reached by reflection with the ANY flags. A dialog that a step opens is
 * answered by Answer, whose Windows Forms timer ticks while the modal dialog pumps messages, so
 * replies must be queued in the order the dialogs appear. Row, Cell and Values find rows by the
 * parameter number in column 0 rather than by index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Form1 keeps its file paths in static fields, so only one window may be open at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Frm_ParamEdit.Tests
{
    /// <summary>
    /// Each test shows Form1 as Program does, in the folder that holds ZH.xml and the stand-ins'
    /// data, and works it through the menu items, the grid's keys, a drop and the diff bar. The
    /// dialogs that a job opens are answered by a timer.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// One flag set that finds private and public, instance and static members, so every
        /// reflected field, method and handler is looked up the same way.
        /// </summary>
        const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// Parameter numbers whose values differ between sample1.txt and sample2.txt; the compare,
        /// copy and jump tests depend on this exact set, and Skip(1) relies on 181 coming first.
        /// </summary>
        static readonly int[] DIFFERING = { 181, 1201, 3205, 8001 };

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own random folder,
        /// which Dispose deletes.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string left;
        readonly string right;
        readonly Form1 form;
        readonly DataGridView grid;

        public Form1Tests()
        {
            // Names such as sample1.txt and CncParam.txt are relative, so the current folder is
            // set to the test output folder before anything is copied or read.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Directory.CreateDirectory(dir);
            left = Path.Combine(dir, "left.txt");
            right = Path.Combine(dir, "right.txt");
            // Tests edit and save these copies, so the sample files keep the same values from test
            // to test.
            File.Copy("sample1.txt", left);
            File.Copy("sample2.txt", right);
            form = new Form1();
            // Show followed by DoEvents processes the window's startup messages before the test
            // reads its fields.
            form.Show();
            Application.DoEvents();
            grid = Field<DataGridView>("dataGridView1");
        }

        public void Dispose()
        {
            // A test may already have closed the window, as the Close test does.
            if (!form.IsDisposed)
            {
                // Closing can ask about unsaved edits; with no replies queued, Answer presses
                // Cancel, which only declines the save and still lets the window close.
                Answer(form.Close);
            }
            // Recursive delete removes the copies and any saved, dumped or string files that the
            // test wrote.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Start_LoadsTheSchemaTheCaptionsOfZHAndNamesFromBothStringFolders()
        {
            // ParamTable skips blank lines while this counts every line, so CncParam.txt must
            // contain no blank lines for the two to match.
            Assert.Equal(File.ReadAllLines("CncParam.txt").Length, Field<int>("m_intParamSize"));
            Assert.Equal("檔案", Item("fileToolStripMenuItem").Text);
            Assert.Equal("跳至上一個差異", Item("jumpToPreviousDefferenceToolStripMenuItem").Text);
            // Both value columns carry the same caption; column 2 shows the first file and column
            // 3 the compared one.
            Assert.Equal(new[] { "號碼", "名稱", "數值", "數值" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            Assert.Equal(0, grid.RowCount);
            // m_StringList is indexed by parameter number, and a number with no string entry stays
            // null, as 4001 shows.
            string[] names = Field<string[]>("m_StringList");
            Assert.Equal("軸數", names[1]);
            Assert.Equal("主軸最高轉速 (RPM)", names[1201]);
            Assert.Null(names[4001]);
        }

        [Fact]
        public void Open_ByMenuAndByDrop_ListsEverySchemaParameterWithTheFileValues()
        {
            Open(left);
            // The sample files list every schema parameter in schema order.
            Assert.Equal(File.ReadAllLines(left), Values(2));
            Assert.Equal("軸數", Cell(1, 1));
            Assert.Equal("主軸最高轉速 (RPM)", Cell(1201, 1));
            // names[4001] is null, yet the row still shows a name, so the grid takes it from
            // another source when the string list has none.
            Assert.Equal("PLC scan time", Cell(4001, 1));
            Assert.True(Item("closeFileToolStripMenuItem").Enabled);

            // Closing first makes the drop below open a single file rather than a comparison,
            // which the hidden column 3 confirms.
            Item("closeFileToolStripMenuItem").PerformClick();
            // A drop goes straight to the path, so no dialog opens and Answer records nothing.
            Assert.Empty(Answer(() => Raise(grid, "OnDragDrop", Drop(right))));
            Assert.Equal(File.ReadAllLines(right), Values(2));
            Assert.False(grid.Columns[3].Visible);
        }

        [Fact]
        public void Open_ATextFileThatIsNoParameterFile_ShowsFileErrorAndOpensNothing()
        {
            string notes = Path.Combine(dir, "notes.txt");
            // Not in the "number value" line form that the sample files use.
            File.WriteAllText(notes, "Spindle warm-up: 10 minutes\n");

            // The open dialog comes first and the error box second, so said[1] holds the error
            // text.
            List<string> said = Answer(() => Item("openFileToolStripMenuItem").PerformClick(), Reply("Open", notes), Reply("OK"));
            Assert.Contains("檔案格式錯誤", said[1]);
            // A drop skips the file dialog, so the error box is the first dialog here.
            said = Answer(() => Raise(grid, "OnDragDrop", Drop(notes)), Reply("OK"));
            Assert.Contains("檔案格式錯誤", said[0]);
            Assert.Equal(0, grid.RowCount);
            Assert.False(Item("closeFileToolStripMenuItem").Enabled);

            // Nothing stayed open, so the next file is the left one again, not a comparison.
            Open(left);
            Assert.False(grid.Columns[3].Visible);
            Assert.Equal(File.ReadAllLines(left), Values(2));
        }

        [Fact]
        public void Compare_ShowsTheSecondFileInColumn3AndMarksTheDifferingRows()
        {
            Open(left);
            // A second open while a file is loaded starts a comparison instead of replacing the
            // first file.
            Open(right);
            Assert.True(grid.Columns[3].Visible);
            Assert.Equal(File.ReadAllLines(right), Values(3));
            foreach (DataGridViewRow row in grid.Rows)
            {
                bool differs = DIFFERING.Contains(Convert.ToInt32(row.Cells[0].Value));
                // Marks go on the number cell and on the compared value cell, and only on rows in
                // DIFFERING.
                Assert.Equal(differs, row.Cells[0].Style.BackColor == Color.Yellow);
                Assert.Equal(differs, row.Cells[3].Style.BackColor == Color.Yellow);
            }
            // m_listDifferentRows holds grid row indexes, not parameter numbers, and its order is
            // not fixed, hence the sort.
            Assert.Equal(DIFFERING.Select(Row), Field<List<int>>("m_listDifferentRows").OrderBy(r => r));
            Assert.False(Item("saveAsToolStripMenuItem").Enabled);
        }

        [Fact]
        public void Compare_ReplacingTheSecondFileOffersItsEditsAndKeepsOneDiffMarkARow()
        {
            Open(left);
            Open(right);
            // Column 3 was 45 for 181; 46 now makes the second file dirty.
            Edit(181, 3, "46");
            string other = Path.Combine(dir, "other.txt");
            File.Copy("sample2.txt", other);

            // Opening while comparing replaces the second file; the open dialog comes first, then
            // the unsaved-edit prompt for right, whose OK saves 46 before other.txt loads.
            List<string> said = Answer(() => Item("openFileToolStripMenuItem").PerformClick(), Reply("Open", other), Reply("OK"));
            Assert.Contains(right + " 已修改", said[1]);
            Assert.Contains("181 46", File.ReadAllLines(right));
            // Column 3 now shows other.txt's unedited 45.
            Assert.Equal("45", Cell(181, 3));

            // A row that differs from both files is marked once, so making it equal clears it.
            Edit(181, 2, "45");
            // With both sides at 45, the remaining marked rows are exactly the other three
            // numbers.
            Assert.Equal(DIFFERING.Skip(1).Select(Row), Field<List<int>>("m_listDifferentRows").OrderBy(r => r));
            Assert.NotEqual(Color.Yellow, grid.Rows[Row(181)].Cells[3].Style.BackColor);
        }

        [Fact]
        public void Edit_TheInputBoxValueGoesIntoTheSlotOfItsColumn()
        {
            Open(left);
            Open(right);

            // A non-numeric entry leaves the cell and slot 0 at 1 and does not set m_bDirty.
            Edit(11, 2, "abc");
            Assert.Equal("1", Cell(11, 2));
            Assert.Equal(1, Slot(11, 0));
            Assert.False(Field<bool>("m_bDirty"));

            grid.CurrentCell = grid.Rows[Row(201)].Cells[2];
            List<string> said = Answer(() => Raise(grid, "OnDoubleClick", EventArgs.Empty), Reply("OK", "77"));
            Assert.Contains("加減速時間", said[0]);
            Assert.Equal("77", Cell(201, 2));
            Assert.Equal(77, Slot(201, 0));
            // Only the edited column's slot changes; the compared file keeps 100.
            Assert.Equal(100, Slot(201, 1));

            // Digits typed on the grid become the box's text; Enter opens it for the row it left.
            grid.CurrentCell = grid.Rows[Row(241)].Cells[3];
            // The handlers are called directly, so the grid never receives these characters
            // itself.
            Handler("dataGridView1_KeyPress", new KeyPressEventArgs('4'));
            Handler("dataGridView1_KeyPress", new KeyPressEventArgs('2'));
            Answer(() =>
            {
                // The grid moves down one row before KeyPress sees Enter.
                Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Handler("dataGridView1_KeyPress", new KeyPressEventArgs('\r'));
            }, Reply("OK"));
            // The typed 42 lands in row 241's compared column and slot 1, while slot 0 stays 0.
            Assert.Equal("42", Cell(241, 3));
            Assert.Equal(42, Slot(241, 1));
            Assert.Equal(0, Slot(241, 0));
            // label1 is empty once the typed value has been applied.
            Assert.Equal("", Field<Label>("label1").Text);
        }

        [Fact]
        public void Save_WritesTheEditIntoTheFile_AndSaveAsWritesSlot0ToTheNewPath()
        {
            Open(left);
            Edit(181, 2, "55");
            // Save writes slot 0 back to the open file as "number value" lines.
            Item("saveFileToolStripMenuItem").PerformClick();
            Assert.Contains("181 55", File.ReadAllLines(left));

            Edit(201, 2, "77");
            // Ctrl+S through the key handler saves the same way the menu item does.
            Key(new KeyEventArgs(Keys.Control | Keys.S));
            Assert.Contains("201 77", File.ReadAllLines(left));

            string copy = Path.Combine(dir, "copy.txt");
            // Save As opens only a file dialog, and the new file matches left line for line.
            Answer(() => Item("saveAsToolStripMenuItem").PerformClick(), Reply("Save", copy));
            Assert.Equal(File.ReadAllLines(left), File.ReadAllLines(copy));
            // After Save As the save target is the new path: a later Save changes copy.txt and
            // leaves left.txt as it was.
            Edit(11, 2, "9");
            Item("saveFileToolStripMenuItem").PerformClick();
            Assert.Contains("11 9", File.ReadAllLines(copy));
            Assert.DoesNotContain("11 9", File.ReadAllLines(left));
        }

        [Fact]
        public void Close_AsksAboutUnsavedEditsThenClearsTheGridAndDisablesTheFileMenus()
        {
            Open(left);
            Open(right);
            Edit(181, 2, "55");
            // Only the first file was edited, so a single prompt names left, and its OK saves
            // before the grid is cleared.
            List<string> said = Answer(() => Item("closeFileToolStripMenuItem").PerformClick(), Reply("OK"));
            Assert.Single(said);
            Assert.Contains(left + " 已修改，是否儲存？", said[0]);
            Assert.Contains("181 55", File.ReadAllLines(left));
            Assert.Equal(0, grid.RowCount);
            Assert.False(grid.Columns[3].Visible);
            // Each of these items needs an open file, so all are disabled once nothing is open.
            foreach (string item in new[] { "closeFile", "saveFile", "saveAs", "searchPNo", "dumpFile", "copySelectedDataToRight", "jumpToNextDifference" })
            {
                Assert.False(Item(item + "ToolStripMenuItem").Enabled, item);
            }

            // Closing the window asks too; Cancel only declines the save.
            Open(left);
            Edit(201, 2, "77");
            // Cancel on the window-close prompt still disposes the form, so Dispose skips its own
            // Close.
            said = Answer(form.Close, Reply("Cancel"));
            Assert.Single(said);
            Assert.DoesNotContain("201 77", File.ReadAllLines(left));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void Search_FindsANumberOrPartOfAName_ARepeatFindsTheNextMatch_AndAMissSaysSo()
        {
            Open(left);
            // Search asks for text in an input box; a parameter number moves the current cell to
            // that parameter's row.
            Answer(() => Item("searchPNoToolStripMenuItem").PerformClick(), Reply("OK", "3205"));
            Assert.Equal(Row(3205), grid.CurrentCell.RowIndex);

            Action ctrlF = () => Key(new KeyEventArgs(Keys.Control | Keys.F));
            // Ctrl+F opens the same search; text matches part of a name, and the first match is
            // 1201.
            Answer(ctrlF, Reply("OK", "主軸"));
            Assert.Equal(Row(1201), grid.CurrentCell.RowIndex);
            // With no text given the box is left as it opens, and the search moves on to the next
            // match after the current row, 1221.
            Answer(ctrlF, Reply("OK"));
            Assert.Equal(Row(1221), grid.CurrentCell.RowIndex);

            // A miss opens a second dialog, the not-found box, and leaves the current row where it
            // was.
            List<string> said = Answer(ctrlF, Reply("OK", "Turret"), Reply("OK"));
            Assert.Contains("找不到符合的參數", said[1]);
            Assert.Equal(Row(1221), grid.CurrentCell.RowIndex);
        }

        [Fact]
        public void Dump_WritesNumberValueAndNameOfEverySchemaParameter()
        {
            Open(left);
            string dump = Path.Combine(dir, "dump.txt");
            Answer(() => Item("dumpFileToolStripMenuItem").PerformClick(), Reply("Save", dump));
            string[] lines = File.ReadAllLines(dump);
            // Each dump line is number, tab, value, tab, name; cutting at the last tab leaves the
            // file's lines with tabs in place of spaces.
            Assert.Equal(File.ReadAllLines(left).Select(l => l.Replace(' ', '\t')), lines.Select(l => l.Substring(0, l.LastIndexOf('\t'))));
            // The dumped name for 1201 ends before the " (RPM)" that its m_StringList entry
            // carries.
            Assert.Contains("1201\t8000\t主軸最高轉速", lines);
            Assert.Contains("4001\t10\tPLC scan time", lines);
        }

        [Fact]
        public void Copy_ConfirmedValuesGoIntoTheOtherFile()
        {
            Open(left);
            Open(right);
            grid.CurrentCell = grid.Rows[Row(181)].Cells[2];
            // Copying from column 2 asks for confirmation showing the compared side's old and new
            // value, 45 -> 30.
            List<string> said = Answer(() => Item("copySelectedDataToRightToolStripMenuItem").PerformClick(), Reply("OK"));
            Assert.Contains("45 -> 30", said[0]);
            Assert.Equal("30", Cell(181, 3));
            Assert.Equal(30, Slot(181, 1));
            // With both sides equal at 30, the row's mark is cleared.
            Assert.NotEqual(Color.Yellow, grid.Rows[Row(181)].Cells[0].Style.BackColor);

            grid.CurrentCell = grid.Rows[Row(1201)].Cells[3];
            // Ctrl+Left copies the compared value into column 2, so right's 12000 replaces left's
            // 8000 once confirmed.
            Answer(() => Key(new KeyEventArgs(Keys.Control | Keys.Left)), Reply("OK"));
            Assert.Equal("12000", Cell(1201, 2));
            Assert.Equal(12000, Slot(1201, 0));

            grid.CurrentCell = grid.Rows[Row(3205)].Cells[2];
            // Ctrl+Right answered with Cancel leaves column 3 at 5.
            Answer(() => Key(new KeyEventArgs(Keys.Control | Keys.Right)), Reply("Cancel"));
            Assert.Equal("5", Cell(3205, 3));

            // One Ctrl+S saves both sides, so each copied value reaches the file it was copied
            // into.
            Key(new KeyEventArgs(Keys.Control | Keys.S));
            Assert.Contains("181 30", File.ReadAllLines(right));
            Assert.Contains("1201 12000", File.ReadAllLines(left));
        }

        [Fact]
        public void Jump_GoesToTheNextAndThePreviousDifference()
        {
            Open(left);
            Open(right);
            // Row 0 lies above every differing row, so the first jump lands on 181.
            grid.CurrentCell = grid.Rows[0].Cells[2];
            Key(new KeyEventArgs(Keys.Control | Keys.Down));
            Assert.Equal(Row(181), grid.CurrentCell.RowIndex);
            Item("jumpToNextDifferenceToolStripMenuItem").PerformClick();
            Assert.Equal(Row(1201), grid.CurrentCell.RowIndex);
            Key(new KeyEventArgs(Keys.Control | Keys.Up));
            Assert.Equal(Row(181), grid.CurrentCell.RowIndex);
            // At the first difference, jumping back stays on 181 instead of wrapping to the last
            // difference.
            Item("jumpToPreviousDefferenceToolStripMenuItem").PerformClick();
            Assert.Equal(Row(181), grid.CurrentCell.RowIndex);
        }

        [Fact]
        public void DiffBar_AClickMovesToTheMatchingRow()
        {
            Open(left);
            Open(right);
            Panel bar = Field<Panel>("pnlDiffBar");
            int row = Row(3205);
            // The test takes the bar as split evenly into RowCount bands, so row r spans r*H/n to
            // (r+1)*H/n and (2r+1)*H/(2n) is its centre; with n=100, H=200 and r=40,
            // y=81*200/200=81.
            int y = (2 * row + 1) * bar.Height / (2 * grid.RowCount);
            Raise(bar, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0));
            Assert.Equal(row, grid.CurrentCell.RowIndex);
        }

        [Fact]
        public void About_ShowsItsMessage()
        {
            List<string> said = Answer(() => Item("aboutToolStripMenuItem").PerformClick(), Reply("OK"));
            // The about box's text holds both a caption string and the program name.
            Assert.Contains("關於", said[0]);
            Assert.Contains("Parameter Editor", said[0]);
        }

        [Fact]
        public void StringFiles_AFileWithABareAmpersandIsReadAgainWithItEscaped()
        {
            string strings = Path.Combine(dir, "String");
            Directory.CreateDirectory(strings);
            File.WriteAllText(Path.Combine(strings, "Param.xml"),
                "<Messages><Message ID=\"Param21\" Content=\"Encoder & scale\"/><Message ID=\"Param11\" Content=\"&lt;Pulse&gt;\"/></Messages>");
            // The bare & makes the XML ill-formed, so Param21 loads only if the file is read again
            // with that ampersand escaped.
            typeof(Form1).GetMethod("RefreshCultureString", ANY).Invoke(form, new object[] { new[] { strings } });
            string[] names = Field<string[]>("m_StringList");
            // A Message with ID ParamN fills index N of m_StringList.
            Assert.Equal("Encoder & scale", names[21]);
            // Entities that are already escaped are decoded once, so the escaping touches only the
            // bare ampersand.
            Assert.Equal("<Pulse>", names[11]);
        }

        // ---- helpers ----

        T Field<T>(string name)
        {
            // GetField returns null for an unknown name, so a renamed field makes this throw
            // instead of returning a default.
            return (T)typeof(Form1).GetField(name, ANY).GetValue(form);
        }

        ToolStripMenuItem Item(string name)
        {
            return Field<ToolStripMenuItem>(name);
        }

        /// <summary>Raises a control's event through its protected On... method.</summary>
        static void Raise(Control control, string method, EventArgs e)
        {
            // The overload is chosen by the exact runtime type of e, so MouseEventArgs finds
            // OnMouseClick(MouseEventArgs) and a plain EventArgs finds OnDoubleClick.
            control.GetType().GetMethod(method, ANY, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Calls the grid's key handler itself: Mono's grid would also act on a key that the
        /// handler marks Handled, which the grid that the program was written for does not.
        /// </summary>
        void Key(KeyEventArgs e)
        {
            Handler("dataGridView1_KeyDown", e);
        }

        void Handler(string name, EventArgs e)
        {
            // Handlers take (sender, e), and the grid is passed as sender.
            typeof(Form1).GetMethod(name, ANY).Invoke(form, new object[] { grid, e });
        }

        static DragEventArgs Drop(string path)
        {
            // A file-drop data object holding one path, at position zero with no key state.
            return new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
        }

        static int Slot(int no, int slot)
        {
            // ParamGetValue is static, so it is invoked with a null target; slot 0 is the first
            // file's value and slot 1 the compared file's.
            return (int)typeof(Form1).GetMethod("ParamGetValue", ANY).Invoke(null, new object[] { no, slot });
        }

        int Row(int no)
        {
            // Single throws if a number is missing or shown twice, so every lookup also checks
            // that each parameter has exactly one row.
            return grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[0].Value.ToString() == no.ToString()).Index;
        }

        string Cell(int no, int column)
        {
            return grid.Rows[Row(no)].Cells[column].Value.ToString();
        }

        /// <summary>Each row as "number value", the value taken from the given column.</summary>
        IEnumerable<string> Values(int column)
        {
            // Column 0's number and the chosen value joined by a space, the same form as the
            // sample files' lines.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[column].Value);
        }

        void Open(string path)
        {
            // Only the file dialog is answered; any further dialog that the file brings gets
            // Cancel.
            Answer(() => Item("openFileToolStripMenuItem").PerformClick(), Reply("Open", path));
        }

        void Edit(int no, int column, string value)
        {
            grid.CurrentCell = grid.Rows[Row(no)].Cells[column];
            // Double-click opens the input box for the chosen cell, and the reply's text replaces
            // its contents before OK.
            Answer(() => Raise(grid, "OnDoubleClick", EventArgs.Empty), Reply("OK", value));
        }

        static Tuple<string, string> Reply(string button, string text = null)
        {
            return Tuple.Create(button, text);
        }

        /// <summary>
        /// Runs action while a timer answers each dialog that it opens, in turn: the reply's text,
        /// if any, goes into the dialog's text box (a file dialog's file name box), then the
        /// button with the reply's caption is pressed. A dialog with no reply left gets Cancel.
        /// Returns the caption and the text of each dialog.
        /// </summary>
        List<string> Answer(Action action, params Tuple<string, string>[] replies)
        {
            List<string> said = new List<string>();
            Queue<Tuple<string, string>> queue = new Queue<Tuple<string, string>>(replies);
            HashSet<Form> answered = new HashSet<Form>();
            Timer timer = new Timer { Interval = 50 };
            // Each tick answers at most one dialog; a dialog opened after that is handled on a
            // later tick.
            timer.Tick += (sender, e) =>
            {
                // Any visible form other than the editor that has not been answered yet counts as
                // the next dialog, so one still closing is not answered twice.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible && !answered.Contains(f));
                if (dialog == null)
                {
                    return;
                }
                answered.Add(dialog);
                // Replies are used in the order dialogs appear, and a dialog beyond them gets
                // Cancel.
                Tuple<string, string> reply = queue.Count > 0 ? queue.Dequeue() : Reply("Cancel");
                List<Control> controls = All(dialog).ToList();
                // A dialog type with a msgbox_text field has its body read from that field; other
                // dialogs contribute only their labels.
                FieldInfo message = dialog.GetType().GetField("msgbox_text", ANY);
                said.Add(dialog.Text + "\n" + (message != null ? message.GetValue(dialog) : "")
                    + string.Join("\n", controls.OfType<Label>().Select(l => l.Text)));
                if (reply.Item2 != null)
                {
                    // Matching the exact type skips subclasses; an editable combo box also counts,
                    // which covers a file dialog's name box.
                    controls.First(c => c.GetType() == typeof(TextBox)
                        || (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)).Text = reply.Item2;
                }
                // Captions are compared with & removed, so a mnemonic caption such as &Open still
                // matches "Open".
                controls.OfType<Button>().First(b => b.Text.Replace("&", "") == reply.Item1).PerformClick();
            };
            timer.Start();
            try
            {
                // Modal dialogs run their own message loops inside the action, and those loops let
                // the timer tick.
                action();
            }
            finally
            {
                // Disposing stops the timer, so it cannot answer a dialog that a later step opens.
                timer.Dispose();
            }
            return said;
        }

        static IEnumerable<Control> All(Control parent)
        {
            // Depth-first: each control comes before all of its descendants.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }
}
