/*
 * Loads one or two parameter files through the native ParamUtil.dll, lists them in a grid against
 * the controller's parameter schema, and lets the user edit values, copy them between the two
 * files and save or dump the result. The native library keeps each file in a numbered slot: slot 0
 * backs column 2 and slot 1 backs column 3. Form1_Load reads the schema size and localized
 * strings. Opening a file fills the grid through LoadParamData, and a later open puts a second
 * file into column 3. Every change to column 2 or 3 runs dataGridView1_CellValueChanged, which
 * colours differing rows yellow and keeps m_listDifferentRows, from which drawDiffBar paints red
 * ticks on the narrow panel beside the grid. Grid row i matches schema entry i, so the rows must
 * exist before column 3 or any search, jump or copy can use them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Xml;
using Syntec.OpenCNC;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using System.Resources;
using System.Runtime;


namespace Frm_ParamEdit
{
    public partial class Form1 : Form
    {
        #region Define
        /// <summary>
        /// Only sizes the viewport rectangle drawn on the diff bar: height = bar height * 22 /
        /// parameter count, e.g. 499 px and 1000 parameters give a 10.978 px rectangle.
        /// </summary>
        const int      ROWS_PER_PAGE = 22;
        /// <summary>
        /// Registry key under HKEY_CLASSES_ROOT whose default value holds a quoted executable path;
        /// getSyntecOpenCNC_DllPath looks for the OpenCNC assembly in that executable's directory.
        /// </summary>
        const string   REG_SYNTEC_OPENCNC_PATH = @"CLSID\{9D031D8F-D131-4ED8-B0F2-5212EAD00C5C}\LocalServer32";
        #endregion Define

        #region DllImport
        /// <summary>
        /// The fileNo argument of these imports picks the native slot: 0 for the first file (grid
        /// column 2), 1 for the second (column 3). Callers treat a nonzero ParamLoadFile result as
        /// success.
        /// </summary>
        [DllImport("ParamUtil.dll")]
        static extern int ParamLoadFile(string FilePath,int fileNo);
        [DllImport("ParamUtil.dll")]
        static extern int ParamSaveFile(string FilePath,int fileNo);
        /// <summary>
        /// Index is the parameter number from the schema (TParamSpec.No), not the grid row index.
        /// </summary>
        [DllImport("ParamUtil.dll")]
        static extern int ParamGetValue(int Index,int fileNo);
        [DllImport("ParamUtil.dll")]
        static extern int ParamPutValue(int Index,int Value,int fileNo);
        #endregion DllImport

        #region Param
        /// <summary>
        /// Path of the slot-0 file; null means no file is open, and most handlers return early on
        /// null. It is static, so every Form1 instance shares it.
        /// </summary>
        protected static string m_ParamFilePathName;
        /// <summary>
        /// Path of the slot-1 file; non-null means compare mode, which enables the Ctrl+arrow keys
        /// and the diff-bar mouse handlers.
        /// </summary>
        protected static string m_ParamFilePathName2;
        /// <summary>
        /// Set by edits and copies into slot 0, cleared by Save and Save As; closing asks to save
        /// only while it is set.
        /// </summary>
        private bool m_bDirty;
        /// <summary>
        /// Same as m_bDirty but for slot 1.
        /// </summary>
        private bool m_bFile2Dirty;
        /// <summary>
        /// Localized parameter names indexed by parameter number, filled by ReadStringFile; 10001
        /// entries cover numbers 0 to 10000, and a larger number throws inside ReadStringFile and
        /// is skipped.
        /// </summary>
        private string[] m_StringList = new string[10001];
        /// <summary>
        /// Replaced in Form1_Load by the schema length; it bounds every loop over grid rows and is
        /// the divisor that maps rows to diff-bar pixels.
        /// </summary>
        private int m_intParamSize = 10000;
        /// <summary>
        /// Search text of the last hit; searching again with the same text continues after
        /// m_nLastSearchRowNum.
        /// </summary>
        private string m_sLastSearchString = "";
        /// <summary>
        /// Row of the last search hit, -1 to start at row 0.
        /// </summary>
        private int m_nLastSearchRowNum = -1;
        /// <summary>
        /// Mouse Y where the last viewport rectangle was drawn, -1 before the first one, so
        /// MouseMove and MouseLeave can paint over it.
        /// </summary>
        private int m_nLastDiffBarY = -1;
        /// <summary>
        /// True while openSecondFile fills column 3, so CellValueChanged does not redraw the whole
        /// bar for every row; one drawDiffBar follows the loop.
        /// </summary>
        private bool m_bPauseDrawDiffBar;
        /// <summary>
        /// UI strings keyed by message ID, read from ZH.xml; handlers index it directly by key.
        /// </summary>
        private Dictionary<string, string> m_dicContentString;
        /// <summary>
        /// Row indexes whose two values differ; CellValueChanged adds and removes them and
        /// drawDiffBar paints one tick per entry.
        /// </summary>
        private List<int> m_listDifferentRows;
        /// <summary>
        /// Current column and row, kept by CellEnter and read by ChangeParam.
        /// </summary>
        private int m_nColIndex;
        private int m_nRowIndex;
        /// <summary>
        /// Row that had focus when Enter went down, recorded in KeyDown before the grid moves the
        /// current cell.
        /// </summary>
        private int m_nEnterRowIndex;
        #endregion Param

        public Form1()
        {
            // Hooked before InitializeComponent so that any later failed load of a referenced
            // assembly reaches currentDomain_AssemblyResolve.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(currentDomain_AssemblyResolve);
            InitializeComponent();
        }

        /// <summary>
        /// Matches the requested simple name (text before the first comma) against the executing
        /// assembly's references and builds "&lt;name&gt;.dll". Only the OpenCNC assembly is then
        /// loaded, from the registry-derived path; every other request returns null and the
        /// runtime's own failure goes on. Example: a request named "Syntec.OpenCNC,
        /// Culture=neutral, ..." becomes "Syntec.OpenCNC.dll".
        /// </summary>
        private System.Reflection.Assembly currentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            System.Reflection.Assembly MyAssembly, objExecutingAssembly;
            string strTempAssmbPath = "";

            objExecutingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName[] arrReferencedAssmbNames = objExecutingAssembly.GetReferencedAssemblies();

            foreach (System.Reflection.AssemblyName strAssmbName in arrReferencedAssmbNames)
            {
                if (strAssmbName.FullName.Substring(0, strAssmbName.FullName.IndexOf(",")) == args.Name.Substring(0, args.Name.IndexOf(",")))
                {
                    if (strTempAssmbPath.EndsWith("\\"))
                    {
                        strTempAssmbPath += "\\";
                    }

                    // The result is a bare file name with no directory, which is why it can be
                    // compared with the literal below.
                    strTempAssmbPath = strTempAssmbPath + args.Name.Substring(0, args.Name.IndexOf(",")) + ".dll";

                    break;
                }
            }

            MyAssembly = null;
            // Any other referenced assembly falls through with MyAssembly still null.
            if (strTempAssmbPath == "Syntec.OpenCNC.dll")
            {
                string dllPath = getSyntecOpenCNC_DllPath();
                if (File.Exists(dllPath))
                {
                    MyAssembly = System.Reflection.Assembly.LoadFrom(dllPath);
                }
                else
                {
                    // After the message the method returns null, so the load that raised the event
                    // still fails.
                    MessageBox.Show("Can't find Syntec.OpenCNC.dll !");
                }
            }

            return MyAssembly;
        }
        
        /// <summary>
        /// Reads the key's default value, drops its first and last characters (the surrounding
        /// quotes), takes the directory and appends the DLL name. A quoted "...\Server.exe" value
        /// thus yields "...\Syntec.OpenCNC.dll" in the same folder. With no key the result is
        /// "\Syntec.OpenCNC.dll".
        /// </summary>
        private string getSyntecOpenCNC_DllPath()
        {
            RegistryKey rk;
            string s = "";
            rk = Registry.ClassesRoot.OpenSubKey(REG_SYNTEC_OPENCNC_PATH, false);
            if (rk != null)
            {
                s = rk.GetValue("").ToString();
                s = s.Substring(1, s.Length - 2);
                rk.Close();
            }

            string dir = s == "" ? "" : Path.GetDirectoryName(s);
            return dir + @"\Syntec.OpenCNC.dll";
        }

        /// <summary>
        /// The schema length sets m_intParamSize, and every loop over grid rows depends on it. If
        /// GetSchema throws, Application.Exit only posts the quit, so the load stops there.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            TParamSpec[] sch = new TParamSpec[1];
            try
            {
                // Cnc.Param is the first use of the OpenCNC types here, so this is where
                // currentDomain_AssemblyResolve may run.
                sch = Cnc.Param.GetSchema();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.ToString());
                Application.Exit();
                return;
            }
            m_intParamSize = sch.Length;

            // ResMap.Locale is set from controller parameter 3209 before ResMap.LocaleDirectory is
            // read below.
            ResMap.Locale = Cnc.Param[3209];
            // Both collections are created only here; closeFileToolStripMenuItem_Click_1 checks
            // m_listDifferentRows for null because a close can run when Form1_Load returned early.
            m_dicContentString = new Dictionary<string, string>();
            m_listDifferentRows = new List<int>();

            // Any failure while finding or reading the string directories is swallowed;
            // m_StringList then keeps null entries and LoadParamData falls back to schema titles.
            try
            {
                
                Cnc.LookupDirs("Shared");

                string path = ResMap.LocaleDirectory + @"\String";
                // The second directory comes from the lower-cased first path with "ocres" replaced
                // by "stdmmires"; it is scanned after the first, so its entries overwrite the
                // first's for the same parameter number.
                string directory2 = path.ToLower().Replace("ocres", "stdmmires");
                RefreshCultureString(path, directory2);
            }
            catch
            {

            }
            // ZH.xml is opened relative to the working directory; the menu texts change only when
            // the whole file parses without error.
            if (getContentString("ZH.xml"))
            {
                setContentString();
            }
            // Start at row 0, column 0 until CellEnter reports a cell.
            m_nRowIndex = 0;
            m_nColIndex = 0;
        }

        /// <summary>
        /// Stores the ID and Content attributes of every attributed element named Message. A
        /// missing file, malformed XML or a duplicate ID (Dictionary.Add throws) returns false, but
        /// entries already added stay in m_dicContentString.
        /// </summary>
        private bool getContentString(string fileName)
        {
            using (XmlTextReader reader = new XmlTextReader(fileName))
            {
                // With no resolver, external DTDs and entities are not fetched.
                reader.XmlResolver = null;
                try
                {
                    reader.MoveToContent();
                    while (reader.Read())
                    {
                        if ((reader.HasAttributes && (reader.Name == "Message")))
                        {
                            reader.MoveToAttribute("ID");
                            string id = reader.Value;
                            reader.MoveToAttribute("Content");
                            string value = reader.Value;
                            m_dicContentString.Add(id, value);
                        }
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Keys are assigned in this order and the first missing key throws KeyNotFoundException,
        /// which is caught, so that item and all after it keep their designer text. Columns 2 and 3
        /// both take the "Value" text.
        /// </summary>
        private void setContentString()
        {
            try
            {
                fileToolStripMenuItem.Text = m_dicContentString["File"];
                openFileToolStripMenuItem.Text = m_dicContentString["Open"];
                closeFileToolStripMenuItem.Text = m_dicContentString["Close"];
                saveFileToolStripMenuItem.Text = m_dicContentString["Save"];
                saveAsToolStripMenuItem.Text = m_dicContentString["SaveAs"];
                exitToolStripMenuItem.Text = m_dicContentString["Exit"];
                functionsToolStripMenuItem.Text = m_dicContentString["Functions"];
                searchPNoToolStripMenuItem.Text = m_dicContentString["Search"];
                dumpFileToolStripMenuItem.Text = m_dicContentString["Dump"];
                aboutToolStripMenuItem.Text = m_dicContentString["About"];
                dataGridView1.Columns[0].HeaderText = m_dicContentString["Number"];
                dataGridView1.Columns[1].HeaderText = m_dicContentString["Name"];
                dataGridView1.Columns[2].HeaderText = m_dicContentString["Value"];
                dataGridView1.Columns[3].HeaderText = m_dicContentString["Value"];
                copySelectedDataToLeftToolStripMenuItem.Text = m_dicContentString["RightToLeft"];
                copySelectedDataToRightToolStripMenuItem.Text = m_dicContentString["LeftToRight"];
                jumpToNextDifferenceToolStripMenuItem.Text = m_dicContentString["NextDiff"];
                jumpToPreviousDefferenceToolStripMenuItem.Text = m_dicContentString["PrevDiff"];
            }
            catch(Exception)
            {
                return;
            }
        }
        /// <summary>
        /// Scans each directory's *.xml files into m_StringList. A missing directory is skipped.
        /// </summary>
        private void RefreshCultureString(params string[] directory)
        {
            for (int i = 0; i < directory.Length; i++)
            {
                string dir = directory[i];

                if (!Directory.Exists(dir))
                {
                    continue;
                }

                string[] files = Directory.GetFiles(dir, "*.xml");
                foreach (var file in files)
                {
                    string content = File.ReadAllText(file);
                    // A file is parsed as-is first; only if that fails and escaping changed
                    // something is it parsed once more, and a second failure is ignored. Names set
                    // before the first pass failed stay in m_StringList.
                    if (!ReadStringFile(content))
                    {
                        if (TransferXmlSpecialChar(ref content))
                        {
                            ReadStringFile(content);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns each '&amp;' that does not start &amp;amp;, &amp;lt;, &amp;gt;, &amp;quot; or
        /// &amp;apos; into "&amp;amp;", e.g. "A &amp; B" becomes "A &amp;amp; B". The loop then
        /// reaches the inserted "amp;", which contains no '&amp;', so nothing is escaped twice.
        /// Returns true only if at least one replacement was made.
        /// </summary>
        private bool TransferXmlSpecialChar(ref string fileContent)
        {
            var isChanged = false;
            for (int i = 0; i < fileContent.Length; i++)
            {
                if (fileContent[i] == '&')
                {
                    string substringedStr = fileContent.Substring(i);
                    if (!substringedStr.StartsWith("&amp;") &&
                        !substringedStr.StartsWith("&lt;") &&
                        !substringedStr.StartsWith("&gt;") &&
                        !substringedStr.StartsWith("&quot;") &&
                        !substringedStr.StartsWith("&apos;"))
                    {
                        fileContent = fileContent.Substring(0, i + 1) + "amp;" + fileContent.Substring(i + 1);
                        isChanged = true;
                    }
                }
            }
            return isChanged;
        }

        /// <summary>
        /// Same Message scan as getContentString, but only IDs of the form "Param&lt;number&gt;"
        /// are used: "Param1203" stores its Content in m_StringList[1203]. A non-numeric suffix or
        /// a number outside 0..10000 throws inside the inner try and is skipped; an XML error in
        /// the loop returns false. MoveToContent sits outside the try, so an error there goes up
        /// through RefreshCultureString to the catch in Form1_Load and ends the scan.
        /// </summary>
        private bool ReadStringFile(string fileContent)
        {
            using (XmlTextReader reader = new XmlTextReader(new StringReader(fileContent)))
            {
                reader.XmlResolver = null;
                reader.MoveToContent();
                try
                {
                    while (reader.Read())
                    {
                        if ((reader.HasAttributes && (reader.Name == "Message")))
                        {
                            reader.MoveToAttribute("ID");
                            var id = reader.Value;
                            reader.MoveToAttribute("Content");
                            var value = reader.Value;
                            if (id.StartsWith( "Param"))
                            {
                                try
                                {
                                    int pno = Convert.ToInt32(id.Substring("Param".Length));
                                    m_StringList[pno] = value;
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    return false;
                }
            }
            return true;
        }


        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing runs the close handler so unsaved files get the save prompt; pressing Cancel
            // skips that save but does not stop the form from closing.
            closeFileToolStripMenuItem_Click_1(sender, e);
        }

        /// <summary>
        /// Adds one row per schema entry in schema order: number, name from m_StringList or, when
        /// that is null or empty, the schema Title, and the slot-0 value. A row that throws is
        /// skipped. Column 3 is hidden at this point, so adding rows does not trigger any
        /// comparison.
        /// </summary>
        private void LoadParamData()
        {
            TParamSpec[] sch = Cnc.Param.GetSchema();
            string PNo;
            string PName;
            string PValue;
            for(int i = 0;i < m_intParamSize;i++) 
            {
                try
                {
                    PNo = sch[i].No.ToString();
                    PName = m_StringList[sch[i].No];
                    if (PName == null || PName == "")
                    {
                        PName = sch[i].Title;
                    }
                    
                    PValue = ParamGetValue(sch[i].No,0).ToString();
                    dataGridView1.Rows.Add(PNo, PName, PValue);
                }
                catch { }
            }
        }

        /// <summary>
        /// Loads fileName into slot 1 and writes its values into column 3 by row index, relying on
        /// LoadParamData having made row i match schema entry i. An already open second file is
        /// offered for saving if dirty and then dropped. Save As and Dump are disabled while two
        /// files are open. On a failed load only the error is shown and the slot-1 path is cleared.
        /// </summary>
        private void openSecondFile(string fileName)
        {
            if (m_ParamFilePathName2 != null)
            {
                if (m_bFile2Dirty && MessageBox.Show(m_ParamFilePathName2 + m_dicContentString["HasModified"], "Parameter Editor", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    ParamSaveFile(m_ParamFilePathName2, 1);
                }
                m_ParamFilePathName2 = null;
                m_bFile2Dirty = false;
            }

            m_ParamFilePathName2 = fileName;
            if (ParamLoadFile(m_ParamFilePathName2, 1) != 0)
            {
                saveAsToolStripMenuItem.Enabled = false;
                dumpFileToolStripMenuItem.Enabled = false;
                this.Update();
                // The column is shown before the values are written because CellValueChanged
                // compares rows only while column 3 is visible; this is what fills
                // m_listDifferentRows.
                dataGridView1.Columns[3].Visible = true;

                TParamSpec[] sch = Cnc.Param.GetSchema();
                m_bPauseDrawDiffBar = true;
                for (int i = 0; i < m_intParamSize; i++)
                {
                    try
                    {
                        string PValue = ParamGetValue(sch[i].No, 1).ToString();
                        
                        dataGridView1.Rows[i].Cells[3].Value = PValue;
                    }
                    catch { }
                }
                m_bPauseDrawDiffBar = false;
                drawDiffBar();
                jumpToNextDifferenceToolStripMenuItem.Enabled = true;
                jumpToPreviousDefferenceToolStripMenuItem.Enabled = true;
                copySelectedDataToLeftToolStripMenuItem.Enabled = true;
                copySelectedDataToRightToolStripMenuItem.Enabled = true;
                return;
            }
            MessageBox.Show(m_dicContentString["FileError"]);
            m_ParamFilePathName2 = null;
            
        }

        /// <summary>
        /// The first file opened goes to slot 0; while one is open, every further open goes to slot
        /// 1 and replaces any earlier second file.
        /// </summary>
        private void openFileToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            OpenFileDialog OpenFileBox = new OpenFileDialog();
            if (OpenFileBox.ShowDialog() == DialogResult.OK)
            {
                if (m_ParamFilePathName != null)
                {
                    openSecondFile(OpenFileBox.FileName);
                    return;
                }
                m_ParamFilePathName = OpenFileBox.FileName;

                if (ParamLoadFile(m_ParamFilePathName, 0) != 0)
                {
                    this.Update();
                    LoadParamData();
                    closeFileToolStripMenuItem.Enabled = true;
                    saveFileToolStripMenuItem.Enabled = true;
                    saveAsToolStripMenuItem.Enabled = true;
                    searchPNoToolStripMenuItem.Enabled = true;
                    dumpFileToolStripMenuItem.Enabled = true;
                    // Selects the value column of the first row so editing and search start there.
                    dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[2];
                    int bar_x = dataGridView1.Location.X + dataGridView1.Width;
                    // The bar starts below the scrollbar's up arrow plus half a thumb and ends the
                    // same distance above the bottom, so its height spans the travel of the
                    // thumb's centre. Example: grid at Y 24, height 549, arrow and thumb 17 px
                    // give bar_y 24+17+8 = 49 and height 24+549-8-17-49 = 499.
                    int bar_y = dataGridView1.Location.Y + SystemInformation.VerticalScrollBarArrowHeight + SystemInformation.VerticalScrollBarThumbHeight / 2;
                    pnlDiffBar.Location = new Point(bar_x, bar_y);
                    int bar_height = dataGridView1.Location.Y + dataGridView1.Height - SystemInformation.VerticalScrollBarThumbHeight / 2 - SystemInformation.VerticalScrollBarArrowHeight - bar_y;
                    pnlDiffBar.Height = bar_height;
                    drawDiffBar();

                    return;
                }
                MessageBox.Show(m_dicContentString["FileError"]);
                m_ParamFilePathName = null;
            }
        }

        /// <summary>
        /// Offers a save for each dirty file, then always clears the grid, the diff list, both
        /// paths and flags, hides column 3 and disables the file-dependent menu items. Invalidate
        /// repaints the panel with its white background, removing the ticks.
        /// </summary>
        private void closeFileToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            if (m_ParamFilePathName != null)
            {
                if (m_bDirty && MessageBox.Show(m_ParamFilePathName + m_dicContentString["HasModified"], "Parameter Editor", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    ParamSaveFile(m_ParamFilePathName, 0);
                }
            }
            if (m_ParamFilePathName2 != null)
            {
                if (m_bFile2Dirty && MessageBox.Show(m_ParamFilePathName2 + m_dicContentString["HasModified"], "Parameter Editor", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    ParamSaveFile(m_ParamFilePathName2, 1);
                }
            }
            dataGridView1.Rows.Clear();
            pnlDiffBar.Invalidate();
            if (m_listDifferentRows != null)
            {
                m_listDifferentRows.Clear();
            }
            m_ParamFilePathName = null;
            m_ParamFilePathName2 = null;
            m_bDirty = false;
            m_bFile2Dirty = false;
            dataGridView1.Columns[3].Visible = false;
            closeFileToolStripMenuItem.Enabled = false;
            saveFileToolStripMenuItem.Enabled = false;
            saveAsToolStripMenuItem.Enabled = false;
            searchPNoToolStripMenuItem.Enabled = false;
            dumpFileToolStripMenuItem.Enabled = false;
            jumpToPreviousDefferenceToolStripMenuItem.Enabled = false;
            jumpToNextDifferenceToolStripMenuItem.Enabled = false;
            copySelectedDataToLeftToolStripMenuItem.Enabled = false;
            copySelectedDataToRightToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Only dirty files are written, each to its own path, and its flag is cleared; clean files
        /// are left as they are.
        /// </summary>
        private void saveFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_ParamFilePathName != null)
            {
                if (m_bDirty)
                {
                    ParamSaveFile(m_ParamFilePathName, 0);
                    m_bDirty = false;
                }
            }
            if(m_ParamFilePathName2 != null)
            {
                if (m_bFile2Dirty)
                {
                    ParamSaveFile(m_ParamFilePathName2, 1);
                    m_bFile2Dirty = false;
                }
            }
        }

        /// <summary>
        /// Writes slot 0 to the chosen path and makes that path the current one, so later saves go
        /// there too; slot 1 is left alone.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog SaveFileBox = new SaveFileDialog();
            if (SaveFileBox.ShowDialog() == DialogResult.OK)
            {
                m_ParamFilePathName = SaveFileBox.FileName;
                ParamSaveFile(m_ParamFilePathName, 0);
                m_bDirty = false;
            }
        }

        private void exitToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void searchPNoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // InputBox returns "" on Cancel as well as on empty input, and both do nothing.
            string inputString = Microsoft.VisualBasic.Interaction.InputBox(m_dicContentString["NumberOrKeyword"], m_dicContentString["Search"], m_sLastSearchString, Location.X + 100, Location.Y + 100);
            
            if (inputString != "")
            {
                if (m_sLastSearchString != inputString)
                {
                    m_sLastSearchString = inputString;
                    m_nLastSearchRowNum = -1;
                }
                // A row matches when its number equals the text exactly or its name contains the
                // text (case-sensitive). Repeating the same text continues after the last hit, and
                // new text restarts at row 0.
                for (int i = m_nLastSearchRowNum + 1; i < m_intParamSize; i++)
                {

                    if (inputString == (dataGridView1.Rows[i].Cells[0].Value).ToString() || (dataGridView1.Rows[i].Cells[1].Value).ToString().Contains(inputString))
                    {
                        dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[2];
                        m_nLastSearchRowNum = i;
                        return;
                    }

                }

                // After a miss the stored text is cleared, so the next search always counts as new
                // text and starts again at row 0.
                m_nLastSearchRowNum = 0;
                m_sLastSearchString = "";
                Microsoft.VisualBasic.Interaction.MsgBox(m_dicContentString["NoResult"], Microsoft.VisualBasic.MsgBoxStyle.OkOnly, m_dicContentString["Search"]);
            }
        }

        /// <summary>
        /// Writes one tab-separated line per schema entry: number, slot-0 value and name. The name
        /// comes from ResMap.Lookup("Param"+number), with the schema Title when that is empty, and
        /// not from m_StringList.
        /// </summary>
        private void dumpFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TParamSpec[] sch = Cnc.Param.GetSchema();
            string lineString;
            string strPName;
            SaveFileDialog SaveFileBox = new SaveFileDialog();
            SaveFileBox.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*";
            if (SaveFileBox.ShowDialog() == DialogResult.OK)
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(SaveFileBox.FileName);
                for (int i = 0; i < m_intParamSize; i++)
                {
                    lineString = sch[i].No.ToString()+"\t";
                    lineString = lineString + ParamGetValue(sch[i].No, 0).ToString() + "\t";
                    strPName = ResMap.Lookup("Param" + sch[i].No.ToString());
                    if (strPName == "")
                    {
                        strPName = sch[i].Title;
                    }

                    lineString += strPName;
                    sw.WriteLine(lineString);
                }
                sw.Close();
            }
        }
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {

            string s = "Parameter Editor\n\nVersion 1.1.0\n\nExample Controls Corp. CopyRight(C) 2014";
            MessageBox.Show(s, m_dicContentString["About"]);
        }

        private void dataGridView1_DoubleClick(object sender, EventArgs e)
        {
            // Double-click edits whichever cell CellEnter last reported.
            ChangeParam();
        }

        /// <summary>
        /// Enter starts editing of the recorded cell; any other key is appended to label1, whose
        /// text ChangeParam offers as the input box default and clears afterwards. Typing "150" and
        /// Enter thus opens the prompt with "150" filled in. Nothing happens while no file is open.
        /// </summary>
        private void dataGridView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (m_ParamFilePathName == null)
            {
                return;
            }
            if (e.KeyChar == '\r')
            {
                // The DataGridView moves the current cell down one row, except on the last row,
                // before KeyPress sees Enter. KeyDown kept the row the user was on.
                m_nRowIndex = m_nEnterRowIndex;
                dataGridView1.CurrentCell = dataGridView1.Rows[m_nRowIndex].Cells[m_nColIndex];
                ChangeParam();
            }
            else
            {
                label1.Text = label1.Text + e.KeyChar;
            }
        }

        private void dataGridView1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Keeps the indexes that ChangeParam and the Enter handling read.
            m_nColIndex = e.ColumnIndex;
            m_nRowIndex = e.RowIndex;
        }

        /// <summary>
        /// Only the value columns are editable: column 2 writes slot 0 and sets m_bDirty, column 3
        /// writes slot 1 and sets m_bFile2Dirty. The prompt shows the name and current value. Input
        /// that Convert.ToInt32 rejects (text, overflow) throws and is ignored, so nothing changes.
        /// Writing the cell runs CellValueChanged, which recolours the row.
        /// </summary>
        private void ChangeParam()
        {
            if (m_ParamFilePathName != null)
            {
                if (m_nColIndex == 2 || m_nColIndex == 3)
                {
                    string Title = m_dicContentString["Name"] + ": " + dataGridView1.Rows[m_nRowIndex].Cells[1].Value.ToString();
                    Title = Title + "\n\n" + m_dicContentString["Value"] + ": " + dataGridView1.CurrentCell.Value.ToString();
                    string result = Microsoft.VisualBasic.Interaction.InputBox(Title, m_dicContentString["Modify"], label1.Text, Location.X + 100, Location.Y + 100);
                    if (result != "")
                    {
                        try
                        {
                            int index = Convert.ToInt32(dataGridView1.Rows[m_nRowIndex].Cells[0].Value);
                            int value = Convert.ToInt32(result);
                            if (m_nColIndex == 2)
                            {
                                ParamPutValue(index, value, 0);
                                m_bDirty = true;
                            }
                            else if (m_nColIndex == 3)
                            {
                                ParamPutValue(index, value, 1);
                                m_bFile2Dirty = true;
                            }

                            // The grid cell is updated only after ParamPutValue succeeds, and it
                            // stores the number, e.g. "7" for "007".
                            dataGridView1.Rows[m_nRowIndex].Cells[m_nColIndex].Value = value.ToString();
                        }
                        catch
                        {
                        }
                    }
                }
            }

            // Cleared on every call, so the typed characters are used for one prompt only, whether
            // it was confirmed or cancelled.
            label1.Text = "";
        }

        /// <summary>
        /// KeyDown runs before the grid handles Enter, so the row is recorded here before the grid
        /// moves down. Ctrl+S and Ctrl+F follow the menu items' Enabled state. The Ctrl+arrow keys
        /// work only while two files are open, and e.Handled keeps the grid from also moving the
        /// current cell.
        /// </summary>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                m_nEnterRowIndex = m_nRowIndex;
            }
            if (e.Control && e.KeyCode == Keys.S && saveFileToolStripMenuItem.Enabled)
            {
                saveFileToolStripMenuItem_Click(sender, e);
            }
            if(e.Control && e.KeyCode == Keys.F && searchPNoToolStripMenuItem.Enabled)
            {
                searchPNoToolStripMenuItem_Click(sender, e);
            }
            if(m_ParamFilePathName2 != null)
            {
                if (e.Control && e.KeyCode == Keys.Right)
                {
                    copyDataToRight();
                    e.Handled = true;
                    return;
                }
                if (e.Control && e.KeyCode == Keys.Left)
                {
                    copyDataToLeft();
                    e.Handled = true;
                    return;
                }
                if(e.Control && e.KeyCode == Keys.Down)
                {
                    jumpToNextDiff();
                    e.Handled = true;
                    return;
                }
                if(e.Control && e.KeyCode == Keys.Up)
                {
                    jumpToPrevDiff();
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Goes through the selected cells and acts only on those in column 2, so selecting a whole
        /// row copies it once. Each row whose two values differ is confirmed in a message box
        /// showing old -&gt; new, then the left value is written to slot 1 and shown in column 3.
        /// </summary>
        private void copyDataToRight()
        {
            foreach (DataGridViewCell each in dataGridView1.SelectedCells)
            {
                if (each.ColumnIndex == 2)
                {
                    string strParamName = dataGridView1.Rows[each.RowIndex].Cells[1].Value.ToString();
                    string strValue1 = dataGridView1.Rows[each.RowIndex].Cells[2].Value.ToString();
                    string strValue2 = dataGridView1.Rows[each.RowIndex].Cells[3].Value.ToString();
                    if (strValue1 != strValue2)
                    {
                        Microsoft.VisualBasic.MsgBoxResult ret = Microsoft.VisualBasic.Interaction.MsgBox(m_dicContentString["Name"] + ": " + strParamName + "\n\n" + m_dicContentString["Value"] + ": " + strValue2 + " -> " + strValue1, Microsoft.VisualBasic.MsgBoxStyle.OkCancel, "Parameter Editor");
                        if (ret == Microsoft.VisualBasic.MsgBoxResult.Ok)
                        {
                            try
                            {
                                int intIndex = Convert.ToInt32(dataGridView1.Rows[each.RowIndex].Cells[0].Value);
                                int intValue = Convert.ToInt32(strValue1);
                                ParamPutValue(intIndex, intValue, 1);
                            }
                            catch
                            {
                            }
                            // Setting column 3 runs CellValueChanged, which clears the yellow row
                            // and its entry in m_listDifferentRows.
                            dataGridView1.Rows[each.RowIndex].Cells[3].Value = strValue1;
                            m_bFile2Dirty = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of copyDataToRight: acts on selected cells in column 3, writes the right value to
        /// slot 0 and column 2, and sets m_bDirty.
        /// </summary>
        private void copyDataToLeft()
        {
            foreach (DataGridViewCell each in dataGridView1.SelectedCells)
            {
                if (each.ColumnIndex == 3)
                {
                    string strParamName = dataGridView1.Rows[each.RowIndex].Cells[1].Value.ToString();
                    string strValue1 = dataGridView1.Rows[each.RowIndex].Cells[3].Value.ToString();
                    string strValue2 = dataGridView1.Rows[each.RowIndex].Cells[2].Value.ToString();
                    if (strValue1 != strValue2)
                    {
                        Microsoft.VisualBasic.MsgBoxResult ret = Microsoft.VisualBasic.Interaction.MsgBox(m_dicContentString["Name"] + ": " + strParamName + "\n\n" + m_dicContentString["Value"] + ": " + strValue2 + " -> " + strValue1, Microsoft.VisualBasic.MsgBoxStyle.OkCancel, "Parameter Editor");
                        if (ret == Microsoft.VisualBasic.MsgBoxResult.Ok)
                        {
                            try
                            {
                                int intIndex = Convert.ToInt32(dataGridView1.Rows[each.RowIndex].Cells[0].Value);
                                int intValue = Convert.ToInt32(strValue1);
                                ParamPutValue(intIndex, intValue, 0);
                            }
                            catch
                            {
                            }
                            dataGridView1.Rows[each.RowIndex].Cells[2].Value = strValue1;
                            m_bDirty = true;
                        }
                    }
                }
            }
        }

        private void dataGridView1_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped path is used; it follows the same slot rule as opening from
            // the menu.
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (m_ParamFilePathName != null)
            {
                openSecondFile(files[0]);
                return;
            }
            m_ParamFilePathName = files[0];
            if (ParamLoadFile(m_ParamFilePathName, 0) != 0)
            {
                this.Update();
                LoadParamData();
                closeFileToolStripMenuItem.Enabled = true;
                saveFileToolStripMenuItem.Enabled = true;
                saveAsToolStripMenuItem.Enabled = true;
                searchPNoToolStripMenuItem.Enabled = true;
                dumpFileToolStripMenuItem.Enabled = true;
                int bar_x = dataGridView1.Location.X + dataGridView1.Width;
                int bar_y = dataGridView1.Location.Y + SystemInformation.VerticalScrollBarArrowHeight + SystemInformation.VerticalScrollBarThumbHeight / 2;
                pnlDiffBar.Location = new Point(bar_x, bar_y);
                int bar_height = dataGridView1.Location.Y + dataGridView1.Height - SystemInformation.VerticalScrollBarThumbHeight / 2 - SystemInformation.VerticalScrollBarArrowHeight - bar_y;
                pnlDiffBar.Height = bar_height;
                drawDiffBar();
                dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[2];
                return;
            }
            MessageBox.Show(m_dicContentString["FileError"]);
            m_ParamFilePathName = null;
        }

        private void dataGridView1_DragEnter(object sender, DragEventArgs e)
        {
            // The drop effect is set only for file drops; for anything else it stays None and no
            // DragDrop event follows.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report index -1 and are skipped.
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }

            // Comparison runs only in compare mode, when column 3 is visible.
            if (dataGridView1.Columns[3].Visible)
            {
                if (e.ColumnIndex == 3 || e.ColumnIndex == 2)
                {
                    // Values are compared as text, as written by ParamGetValue(...).ToString() or
                    // ChangeParam.
                    if (dataGridView1.Rows[e.RowIndex].Cells[2].Value.ToString() != dataGridView1.Rows[e.RowIndex].Cells[3].Value.ToString())
                    {
                        for(int i = 0;i < 4;i++)
                        {
                            dataGridView1.Rows[e.RowIndex].Cells[i].Style.BackColor = Color.Yellow;
                        }
                        // A row that stays different is listed once, so that the Remove below
                        // clears it when it becomes equal.
                        if (!m_listDifferentRows.Contains(e.RowIndex))
                        {
                            m_listDifferentRows.Add(e.RowIndex);
                        }
                        if (!m_bPauseDrawDiffBar)
                        {
                            drawDiffBar();
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            dataGridView1.Rows[e.RowIndex].Cells[i].Style.BackColor = Color.White;
                        }
                        m_listDifferentRows.Remove(e.RowIndex);
                        // Paints a white line over the row's tick before drawDiffBar redraws the
                        // rest, since drawDiffBar only adds red lines. The position is
                        // height*row/count, e.g. row 250 of 1000 on a 499 px bar gives Y 124.75
                        // and a 0.499 px thick line.
                        using (Graphics g = pnlDiffBar.CreateGraphics())
                        {
                            float lineHeight = (float)pnlDiffBar.Height / m_intParamSize;
                            float rY = (float)pnlDiffBar.Height * e.RowIndex / m_intParamSize;
                            Pen pen = new Pen(Color.White, lineHeight);
                            g.DrawLine(pen,
                                new PointF(0, rY),
                                new PointF(pnlDiffBar.Width, rY));
                            pen.Dispose();
                        }
                        if (!m_bPauseDrawDiffBar)
                        {
                            drawDiffBar();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the click Y to a row in proportion: row = (int)(count * y / height), e.g. y 250 on
        /// a 499 px bar with 1000 rows selects row 501.
        /// </summary>
        private void pnlDiffBar_MouseClick(object sender, MouseEventArgs e)
        {
            if(m_ParamFilePathName2 == null)
            {
                return;
            }
            float fProportion = (float)e.Y / pnlDiffBar.Height;
            int intRowNumber = (int)(m_intParamSize * fProportion);
            
            dataGridView1.CurrentCell = dataGridView1.Rows[intRowNumber].Cells[2];
        }

        /// <summary>
        /// Draws one red line per row in m_listDifferentRows at height*row/count, as thick as one
        /// row's share of the bar. It draws through CreateGraphics, so nothing is kept: any repaint
        /// of the panel (Invalidate, being covered) removes the ticks until this runs again.
        /// </summary>
        private void drawDiffBar()
        {
            using (Graphics g = pnlDiffBar.CreateGraphics())
            {
                if(m_listDifferentRows == null)
                {
                    return;
                }
                foreach (int row in m_listDifferentRows)
                {
                    float lineHeight = (float)pnlDiffBar.Height / m_intParamSize;
                    float rY = (float)pnlDiffBar.Height * row / m_intParamSize;
                    Pen pen = new Pen(Color.Red, lineHeight);
                    g.DrawLine(pen,
                        new PointF(0, rY),
                        new PointF(pnlDiffBar.Width, rY));
                    pen.Dispose();
                }
            }
        }

        /// <summary>
        /// Shows a gray rectangle, one page of rows high and centred on the mouse Y. The previous
        /// rectangle is painted over in white first, the red ticks that white may have covered are
        /// redrawn, and then the new rectangle is drawn and its Y stored.
        /// </summary>
        private void pnlDiffBar_MouseMove(object sender, MouseEventArgs e)
        {
            if(m_ParamFilePathName2 == null)
            {
                return;
            }
            float rectHeight = (float)(pnlDiffBar.Height * ROWS_PER_PAGE) / m_intParamSize;
            using (Graphics g = pnlDiffBar.CreateGraphics())
            {
                float lineHeight = 2.0f;
                Pen pen = new Pen(Color.White, lineHeight);
                if (m_nLastDiffBarY != -1)
                {
                    g.DrawRectangle(pen, 0, m_nLastDiffBarY - rectHeight / 2.0f, pnlDiffBar.Width, rectHeight);
                }
                drawDiffBar();
                pen.Color = Color.Gray;
                g.DrawRectangle(pen, 0, e.Y - rectHeight / 2.0f, pnlDiffBar.Width, rectHeight);
                pen.Dispose();
            }
            m_nLastDiffBarY = e.Y;
        }

        /// <summary>
        /// Paints the last rectangle over in white and redraws the ticks it covered;
        /// m_nLastDiffBarY keeps its value.
        /// </summary>
        private void pnlDiffBar_MouseLeave(object sender, EventArgs e)
        {
            if(m_ParamFilePathName2 == null)
            {
                return;
            }
            using (Graphics g = pnlDiffBar.CreateGraphics())
            {
                float lineHeight = 2.0f;
                float rectHeight = (float)(pnlDiffBar.Height * ROWS_PER_PAGE) / m_intParamSize;
                Pen pen = new Pen(Color.White, lineHeight);
                if (m_nLastDiffBarY != -1)
                {
                    g.DrawRectangle(pen, 0, m_nLastDiffBarY - rectHeight / 2.0f, pnlDiffBar.Width, rectHeight);
                    drawDiffBar();
                }
                pen.Dispose();
            }
        }

        private void Form1_Resize(object sender, EventArgs e)
        {
            // label1 stays at five sixths of the form width.
            label1.Location = new Point((this.Width / 6) * 5, label1.Location.Y);
            // The grid is anchored on all sides and changes size with the form, so the bar is
            // placed again with the same formula as when a file is opened, and its ticks are
            // redrawn for the new height.
            int bar_x = dataGridView1.Location.X + dataGridView1.Width;
            int bar_y = dataGridView1.Location.Y + SystemInformation.VerticalScrollBarArrowHeight + SystemInformation.VerticalScrollBarThumbHeight / 2;
            pnlDiffBar.Location = new Point(bar_x, bar_y);
            int bar_height = dataGridView1.Location.Y + dataGridView1.Height - SystemInformation.VerticalScrollBarThumbHeight / 2 - SystemInformation.VerticalScrollBarArrowHeight - bar_y;
            pnlDiffBar.Height = bar_height;
            drawDiffBar();

        }

        private void jumpToNextDiff()
        {
            // Finds the next row below the current one whose column 3 is yellow, as set by
            // CellValueChanged; with none the selection stays.
            for(int i = dataGridView1.CurrentCell.RowIndex + 1;i < m_intParamSize;i++)
            {
                if(dataGridView1.Rows[i].Cells[3].Style.BackColor == Color.Yellow)
                {
                    dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[2];
                    return;
                }
            }
        }

        private void jumpToPrevDiff()
        {
            for(int i = dataGridView1.CurrentCell.RowIndex - 1;i >= 0;i--)
            {
                // Same search upward, checking column 0; CellValueChanged colours all four cells
                // together, so either column marks a differing row.
                if(dataGridView1.Rows[i].Cells[0].Style.BackColor == Color.Yellow)
                {
                    dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[2];
                    return;
                }
            }
        }

        private void copySelectedDataToRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu items below run the same methods as the Ctrl+arrow shortcuts.
            copyDataToRight();
        }

        private void copySelectedDataToLeftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            copyDataToLeft();
        }

        private void jumpToNextDifferenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            jumpToNextDiff();
        }

        private void jumpToPreviousDefferenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            jumpToPrevDiff();
        }
    }
}
