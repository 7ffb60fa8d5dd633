using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Types;
using Welberix.DALNENOR.Manager.common;
using Welberix.DALNENOR.Manager.gui.ClientConfigWiz;
using Welberix.DALNENOR.Manager.gui.CriteriaTab;
using Welberix.DALNENOR.Manager.gui.SearchDefinition;
using Welberix.DALNENOR.Manager.gui.SearchRunAction;
using Welberix.DALNENOR.Manager.gui.SearchRunUI;
using Welberix.DALNENOR.Manager.gui.TargetControl;
using Welberix.DALNENOR.Manager.gui.TargetWiz;
using Welberix.Search.Core;
using Welberix.Tests.Data;
using SearchCriteria = Welberix.DALNENOR.Manager.gui.CriteriaTab.SearchCriteria;
using Xunit;

namespace Welberix.Tests.Manager
{
    /// <summary>
    /// The Manager's controls on a database, shown on the display (Xvfb in CI) and driven through their own controls.
    /// </summary>
    [Collection("Database")]
    public class ManagerTests : DataTestBase
    {
        static T find<T>(Control parent, string strName) where T : Control => (T)parent.Controls.Find(strName, true)[0];

        static Form show(Form form)
        {
            form.Show();
            Application.DoEvents();
            return form;
        }

        static Form host(Control control)
        {
            Form form = new Form();
            form.Controls.Add(control);
            return show(form);
        }

        [Fact]
        public void MainAndAttributesEditsReachCriteriaXml()
        {
            SearchCriteriaWrapper criteria = new SearchCriteriaWrapper();
            using (Form form = show(new SearchCriteria(criteria, false)))
            {
                find<ComboBox>(form, "comboFilename").Text = "*.log";
                find<ComboBox>(form, "comboContainingExprType").SelectedValue = ExpressionType.WholeWord;
                find<TabControl>(form, "tabCriteria").SelectedIndex = 1;
                Application.DoEvents();
                find<CheckBox>(form, "checkUseAttributes").Checked = true;
                find<ComboBox>(form, "comboHidden").SelectedValue = AttributeState.On;
                find<Button>(form, "buttonOK").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            string strXml = criteria.SaveXML();
            foreach (string strPart in new[] { "<filename>*.log</filename>", "<contentsexprtype>5</contentsexprtype>", "<active>1</active>", "<hidden>2</hidden>" })
                Assert.Contains(strPart, strXml);
        }

        [Fact]
        public void InvalidLocationKeepsCriteriaFormOpenFromAnyTab()
        {
            SearchCriteriaWrapper criteria = new SearchCriteriaWrapper();
            using (Form form = show(new SearchCriteria(criteria, false)))
            {
                find<ComboBox>(form, "comboLocation").Text = "nowhere";
                TabControl tabs = find<TabControl>(form, "tabCriteria");
                tabs.SelectedIndex = 1;
                Application.DoEvents();
                find<Button>(form, "buttonOK").PerformClick();
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Equal(0, tabs.SelectedIndex);
            }
            Assert.Equal("", criteria.LookIn);
        }

        [Fact]
        public void TargetListRejectsBadRowsAndSavesGoodOnes()
        {
            int nSearchId = addSearch("targets");
            TargetList list = new TargetList { SearchId = nSearchId };
            DataGridView grid = find<DataGridView>(list, "gridTargetList");
            DataTable table = (DataTable)((BindingSource)grid.DataSource).DataSource;
            // Rows are in before the list loads: Mono's grid fails to add the new-row line it makes current on an empty list.
            table.Rows.Add(-2, "bad host!", TargetType.HostName, TargetStatus.Active);
            table.Rows.Add(-3, "10.0.0", TargetType.IPAddress, TargetStatus.Active);
            table.Rows.Add(-4, "10.0.0.1 -", TargetType.IPRange, TargetStatus.Active);
            using (Form form = host(list))
            {
                // A click on the top-left corner cell (row and column -1) selects nothing. The list's handler is
                // called as the grid calls it: Mono's own grid indexes the corner cell before raising the event.
                typeof(TargetList).GetMethod("gridTargetList_CellMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(list, new object[] { grid, new DataGridViewCellMouseEventArgs(-1, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
                Assert.False(list.isValid());
                Assert.All(new[] { 0, 1, 2 }, i => Assert.NotEqual("", grid.Rows[i].ErrorText));
                UpdateMgr mgrUpd = new UpdateMgr();
                list.update(mgrUpd, nSearchId);
                mgrUpd.update();
                Assert.Equal(0, new SearchTargetData().getSearchTarget(nSearchId).Rows.Count);

                table.Rows[0]["TargetNm"] = "good-host";
                table.Rows[1]["TargetNm"] = "10.0.0.1";
                table.Rows[2]["TargetNm"] = "10.0.0.1 - 10.0.0.9";
                list.update(mgrUpd, nSearchId);
                mgrUpd.update();
            }
            Assert.Equal(new[] { "10.0.0.1", "10.0.0.1 - 10.0.0.9", "good-host" },
                new SearchTargetData().getSearchTarget(nSearchId).Select().Select(r => (string)r["TargetNm"]).OrderBy(s => s));
        }

        [Fact]
        public void ServerIPRejectsBadAddressesPerTypeAndSavesGoodOnes()
        {
            ClientConfig config = new ClientConfig();
            config.load();
            BaseWiz wiz = new BaseWiz { WizConfig = config };
            wiz.AddStep("ServerIP", new ServerIP());
            using (show(wiz))
            {
                find<TextBox>(wiz, "textRangeStart").Text = "10.0.0.1";
                // Back validates the step without the message box Next shows on an error.
                foreach (var c in new[] { new { Radio = "radioSpecific", Text = "textSpecific", Bad = "10.0.0.256", Good = "10.0.0.5", Type = IPAddressValidationType.Specific },
                    new { Radio = "radioRange", Text = "textRangeEnd", Bad = "10.0.0", Good = "10.0.0.9", Type = IPAddressValidationType.Range },
                    new { Radio = "radioRegExp", Text = "textRegExp", Bad = "(", Good = @"^10\.", Type = IPAddressValidationType.Regexp } })
                {
                    find<RadioButton>(wiz, c.Radio).Checked = true;
                    find<TextBox>(wiz, c.Text).Text = c.Bad;
                    wiz.MoveBack();
                    Assert.NotEqual(c.Type, config.ServerIP.Type);
                    find<TextBox>(wiz, c.Text).Text = c.Good;
                    wiz.MoveBack();
                    Assert.Equal(c.Type, config.ServerIP.Type);
                }
                wiz.MoveNext();
                Assert.Equal(DialogResult.OK, wiz.DialogResult);
            }
            config.save();
            ClientConfig saved = new ClientConfig();
            saved.load();
            Assert.Equal(new object[] { IPAddressValidationType.Regexp, "10.0.0.5", "10.0.0.1", "10.0.0.9", @"^10\." },
                new object[] { saved.ServerIP.Type, saved.ServerIP.SpecificIP, saved.ServerIP.RangeStartIP, saved.ServerIP.RangeEndIP, saved.ServerIP.RegexIP });
        }

        [Fact]
        public void AuthenticationDetailsNeedAUserNameForGivenLogon()
        {
            AuthenticationDetails auth = new AuthenticationDetails();
            TargetConfig config = new TargetConfig();
            auth.load(false, " ", "pw");
            Assert.NotEqual("", auth.validate(config));
            Assert.True(config.AuthenticateWithCurrentUser);
            auth.load(false, " bob ", "pw");
            Assert.Equal("", auth.validate(config));
            Assert.Equal(new object[] { false, "bob", "pw" }, new object[] { config.AuthenticateWithCurrentUser, config.LogonUser, config.LogonPassword });
            auth.load(true, "bob", "pw");
            bool bCurrent;
            string strUser, strPassword;
            Assert.Equal("", auth.validate(out bCurrent, out strUser, out strPassword));
            Assert.Equal(new object[] { true, "", "" }, new object[] { bCurrent, strUser, strPassword });
        }

        /// <summary>
        /// A run on localhost (socket transport) whose found files are real files under a new folder.
        /// </summary>
        static int addFoundFiles(string strDir, params string[] listNames)
        {
            int nComputerId = addComputer(addRun(addSearch("found"), DateTime.Now, SearchRunStatus.Finished), SearchComputerStatus.Finished);
            DSSearchComputerFile.SearchComputerFileDataTable table = new DSSearchComputerFile.SearchComputerFileDataTable();
            foreach (string strName in listNames)
            {
                string strPath = Path.Combine(strDir, strName);
                Directory.CreateDirectory(Path.GetDirectoryName(strPath));
                File.WriteAllText(strPath, strName);
                table.Rows.Add(null, Path.GetFileName(strPath), Path.GetDirectoryName(strPath), "TXT File", "0", DateTime.Now, nComputerId, 1, "<x/>", 1L);
            }
            UpdateMgr mgrUpd = new UpdateMgr();
            new SearchComputerFileData().update(table, mgrUpd);
            mgrUpd.update();
            return nComputerId;
        }

        static DSFileAction.FileStatusDataTable run(IFileActionFactory factory, FileActionParms parms, int nComputerId)
        {
            FileAction action = factory.newFileAction();
            action.init(parms, new SearchComputerData().getSearchComputerSummary(new SearchComputerData().getSearchComputer(nComputerId)[0].SearchRunId)[0]);
            action.startAction();
            return action.getFileStatusDS().FileStatus;
        }

        [Fact]
        public void CopyFlatAndKeepingTreeThenDeleteRecordEachFile()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "wbx-" + Guid.NewGuid().ToString("N"));
            string strSource = Path.Combine(strDir, "src"), strFlat = Path.Combine(strDir, "flat"), strTree = Path.Combine(strDir, "tree");
            Directory.CreateDirectory(strFlat);
            Directory.CreateDirectory(strTree);
            int nComputerId = addFoundFiles(strSource, "a.txt", Path.Combine("sub", "b.txt"));
            try
            {
                FileActionParms parms = new FileActionParms { CopyTo = strFlat, PreserveFolderHierarchy = false, LogonUser = "", LogonPassword = "" };
                var status = run(new CopyFileActionFactory(), parms, nComputerId);
                Assert.All(status.Rows.Cast<DSFileAction.FileStatusRow>(), r => Assert.True(r.FileCopiedIn));
                Assert.Equal(new[] { "a.txt", "b.txt" }, Directory.GetFiles(strFlat).Select(Path.GetFileName).OrderBy(s => s));

                // A listed id whose row is gone is passed over and the run still ends with its event.
                string strFinal = null;
                FileAction action = new CopyFileActionFactory().newFileAction();
                action.FileActionFinished += (sender, args) => strFinal = args.FinalMessage;
                DSSearchComputer.SearchComputerRow rowComputer = new SearchComputerData().getSearchComputer(nComputerId)[0];
                int nFileId = new SearchComputerFileData().getFirstSearchComputerFile(nComputerId).SearchComputerFileId;
                action.init(parms, rowComputer, new System.Collections.Generic.List<int> { -5, nFileId });
                action.startAction();
                Assert.Equal("Copied 1 of 1 files", strFinal);

                parms.CopyTo = strTree;
                parms.PreserveFolderHierarchy = true;
                run(new CopyFileActionFactory(), parms, nComputerId);
                string strCopied = Path.Combine(strTree, "localhost", strSource.TrimStart('/'), "sub", "b.txt");
                Assert.True(File.Exists(strCopied));

                status = run(new DeleteFileActionFactory(), parms, nComputerId);
                Assert.All(status.Rows.Cast<DSFileAction.FileStatusRow>(), r => Assert.True(r.FileDeletedIn));
                Assert.Empty(Directory.GetFiles(strSource, "*", SearchOption.AllDirectories));

                // The files are gone now: each copy fails with its message and leaves no empty file behind.
                parms.CopyTo = strFlat = Path.Combine(strDir, "again");
                Directory.CreateDirectory(strFlat);
                status = run(new CopyFileActionFactory(), parms, nComputerId);
                Assert.Equal(new[] { false, false }, status.Rows.Cast<DSFileAction.FileStatusRow>().Select(r => r.FileCopiedIn || r.IsNull("MessageDs")));
                Assert.Empty(Directory.GetFiles(strFlat, "*", SearchOption.AllDirectories));
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }

        [Fact]
        public void FileOptionsWithoutSelectedComputerStartOnAllComputers()
        {
            foreach (bool bCopy in new[] { false, true })
            {
                FileActionParms parms = new FileActionParms { AuthenticateWithCurrentUser = true, CopyTo = Path.GetTempPath() };
                using (Form dlg = show(bCopy ? (Form)new CopyFileOptions(parms, "", 2) : new DeleteFileOptions(parms, "", 2)))
                {
                    find<Button>(dlg, "buttonStart").PerformClick();
                    Assert.Equal(DialogResult.OK, dlg.DialogResult);
                }
                Assert.True(parms.AllComputers);
            }
        }

        [Fact]
        public void ComputerFileListAppendsOnlyNewerFiles()
        {
            int nComputerId = addComputer(addRun(addSearch("files"), DateTime.Now, SearchRunStatus.Finished), SearchComputerStatus.Finished);
            addFiles(nComputerId, "a.txt", "b.txt");
            ComputerFileList list = new ComputerFileList();
            using (host(list))
            {
                list.loadFileList(nComputerId);
                DataGridView grid = find<DataGridView>(list, "gridFileList");
                Assert.Equal(2, grid.Rows.Count);
                addFiles(nComputerId, "c.txt");
                list.loadFileList(nComputerId);
                Assert.Equal(new[] { "a.txt", "b.txt", "c.txt" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["ColumnName"].Value).OrderBy(s => s));
            }
        }

        [Fact]
        public void ExportChoicesAreSavedAndReadBackThroughHistory()
        {
            ExportResult dlg = new ExportResult();
            dlg.Format.loadFromHistory();
            using (show(dlg))
            {
                find<RadioButton>(dlg, "radioFile").Checked = true;
                find<ComboBox>(dlg, "comboFile").Text = "/tmp/out.htm";
                find<ComboBox>(dlg, "comboFormat").SelectedValue = ExportFormatType.HTML;
                find<CheckBox>(dlg, "checkIncludeComputer").Checked = false;
                find<Button>(dlg, "buttonSave").PerformClick();
                Assert.Equal(DialogResult.Yes, dlg.DialogResult);
            }
            ExportFormat format = new ExportFormat();
            format.loadFromHistory();
            Assert.Equal(new object[] { false, "/tmp/out.htm", ExportFormatType.HTML, false },
                new object[] { format.ExportToClipboard, format.ExportFile, format.FormatType, format.IncludeComputer });
            using (Form again = show(new ExportResult()))
                Assert.Contains("/tmp/out.htm", find<ComboBox>(again, "comboFile").Items.Cast<object>().Select(i => find<ComboBox>(again, "comboFile").GetItemText(i)));
        }
    }
}
