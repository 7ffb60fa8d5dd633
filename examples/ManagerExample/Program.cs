// Example host for the Manager library (003), which has no main window: it opens each control,
// dialog and wizard step on a database and does the host's part (loading and saving around them).
//   ManagerExample.exe <db file> [job]     a button per job, or the one job named
//   ManagerExample.exe <new db file> --auto  opens each one in turn, lets it load, closes it, prints what it showed
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Properties;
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
using SearchCriteria = Welberix.DALNENOR.Manager.gui.CriteriaTab.SearchCriteria;

namespace ManagerExample
{
    static class Program
    {
        /// <summary>
        /// The copy options are kept in a history slot of the host's own: CopyFileLocationHistory holds
        /// the "Copy to" drop-down's list.
        /// </summary>
        const int CopyOptionsHistory = 100;

        static bool s_bAuto;
        static int s_nSearchId;
        static string s_strWorkDir;

        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: ManagerExample.exe <db file> [criteria|date|targets|clientconfig|pipe|adminshare|files|contentdeleted|targettree|--auto]");
                return 2;
            }
            string strDb = Path.GetFullPath(args[0]);
            s_bAuto = args.Length > 1 && args[1] == "--auto";
            if (s_bAuto && File.Exists(strDb))
            {
                Console.WriteLine("--auto needs a new database file: it copies and deletes the sample files it makes.");
                return 2;
            }
            s_strWorkDir = strDb + ".files";
            DB.setDBLocation(strDb);
            ConnectionMgr.init();
            s_nSearchId = getSearch();

            var jobs = new Dictionary<string, Action> { { "criteria", editCriteria }, { "date", pickDate }, { "targets", editTargets },
                { "clientconfig", clientConfig }, { "pipe", () => targetWizard(new TransportPipe(), TransportType.AutoPipeService) },
                { "adminshare", () => targetWizard(new TransportAdminShare(), TransportType.AdminShare) }, { "files", browseFiles },
                { "contentdeleted", () => showControl(new ContentDeletedMsg(), "Content deleted") }, { "targettree", targetTree } };
            if (s_bAuto)
                foreach (var job in jobs)
                {
                    Console.WriteLine("== " + job.Key);
                    job.Value();
                }
            else if (args.Length > 1 && jobs.ContainsKey(args[1]))
                jobs[args[1]]();
            else
            {
                FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
                foreach (var job in jobs)
                {
                    Button button = new Button { Text = job.Key, Width = 120 };
                    Action act = job.Value;
                    button.Click += delegate { act(); };
                    panel.Controls.Add(button);
                }
                Form menu = new Form { Text = "Manager example: " + strDb, Width = 540, Height = 160 };
                menu.Controls.Add(panel);
                Application.Run(menu);
            }
            ConnectionMgr.closeAllConnections();
            return 0;
        }

        /// <summary>
        /// The first saved search. An empty database gets one, with a run whose found files are sample files
        /// found by the search library (the licence check stops a real run here).
        /// </summary>
        static int getSearch()
        {
            DSSearch.SearchDataTable tableSearch = new SearchData().getSearch("%");
            if (tableSearch.Rows.Count > 0)
                return tableSearch[0].SearchId;

            Directory.CreateDirectory(Path.Combine(s_strWorkDir, "sample", "docs"));
            foreach (string strName in new[] { "notes.txt", "plan.txt", "docs/report.txt", "docs/todo.txt" })
                File.WriteAllText(Path.Combine(s_strWorkDir, "sample", strName), "the key word is in " + strName + "\n");
            SearchCriteriaWrapper criteria = new SearchCriteriaWrapper { FileName = "*.txt", ContainingText = "key", LookIn = Path.Combine(s_strWorkDir, "sample") };
            tableSearch.Rows.Add(0, "Example", criteria.SaveXML(), (int)TransportType.ManualSocket, "");
            DSSearchTarget.TargetDataTable tableTarget = new DSSearchTarget.TargetDataTable();
            tableTarget.Rows.Add(0, "localhost", TargetType.HostName, TargetStatus.Active);
            UpdateMgr mgrUpd = new UpdateMgr();
            new SearchData().update(tableSearch, mgrUpd);
            new SearchTargetData().update(tableTarget, mgrUpd, tableSearch[0].SearchId);
            mgrUpd.update();

            SearchRunData dataRun = new SearchRunData();
            DSSearchRun.SearchRunDataTable tableRun = dataRun.addNewSearchRun(tableSearch[0].SearchId, criteria.SaveXML(), SearchRunType.Manual, null);
            tableRun[0].SearchRunStatusCd = (int)SearchRunStatus.Finished;
            dataRun.update(tableRun);
            DSSearchComputer.SearchComputerDataTable tableComputer = new DSSearchComputer.SearchComputerDataTable();
            DSSearchComputer.SearchComputerRow rowComputer = tableComputer.addNewSearchComputer(tableRun[0].SearchRunId);
            rowComputer.SearchComputerNm = "localhost";
            rowComputer.SearchComputerDs = "Search finished";
            rowComputer.SearchComputerIPAddressDs = "127.0.0.1";
            rowComputer.SearchComputerStatusCd = SearchComputerStatus.Finished;
            rowComputer.SearchComputerProgressDt = DateTime.Now;
            rowComputer.TransportTypeCd = (int)TransportType.ManualSocket;
            new SearchComputerData().update(tableComputer);

            FileSearch search = new FileSearch(criteria);
            search.Run();
            DSSearchComputerFile.SearchComputerFileDataTable tableFile = new DSSearchComputerFile.SearchComputerFileDataTable();
            foreach (string strResult in search.GetResults(0))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strResult);
                Func<string, string> attr = doc.DocumentElement.GetAttribute;
                tableFile.Rows.Add(null, attr("name"), attr("path"), attr("type"), attr("folder"), DateTime.Parse(attr("modified")),
                    rowComputer.SearchComputerId, int.Parse(attr("hits")), strResult, long.Parse(attr("size")));
            }
            mgrUpd = new UpdateMgr();
            new SearchComputerFileData().update(tableFile, mgrUpd);
            mgrUpd.update();
            return tableSearch[0].SearchId;
        }

        /// <summary>
        /// Shows the dialog; in --auto mode runs auto on it once it is shown, then closes it if still open.
        /// </summary>
        static DialogResult show(Form form, Action<Form> auto)
        {
            if (s_bAuto)
                form.Shown += delegate
                {
                    form.BeginInvoke((MethodInvoker)delegate
                    {
                        auto(form);
                        if (form.Visible)
                            form.Close();
                    });
                };
            DialogResult result = form.ShowDialog();
            Console.WriteLine("{0}: {1}", form.Text, result);
            return result;
        }

        static Control find(Control parent, string strName)
        {
            return parent.Controls.Find(strName, true)[0];
        }

        static void click(Control parent, string strName)
        {
            ((Button)find(parent, strName)).PerformClick();
        }

        static void save(Action<UpdateMgr> queue)
        {
            UpdateMgr mgrUpd = new UpdateMgr();
            queue(mgrUpd);
            mgrUpd.update();
        }

        static void editCriteria()
        {
            DSSearch.SearchDataTable table = new SearchData().getSearch(s_nSearchId);
            SearchCriteriaWrapper criteria = new SearchCriteriaWrapper();
            criteria.LoadXML(table[0].SearchCriteriaDs, false);
            SearchCriteria form = new SearchCriteria(criteria, false);
            if (show(form, f =>
            {
                // Main's "Advanced..." opens BuildLocation; a timer closes it with OK.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
                timer.Tick += delegate
                {
                    BuildLocation dlg = Application.OpenForms[Application.OpenForms.Count - 1] as BuildLocation;
                    if (dlg == null)
                        return;
                    timer.Stop();
                    Console.WriteLine("BuildLocation: " + dlg.LookIn);
                    dlg.DialogResult = DialogResult.OK;
                };
                timer.Start();
                click(f, "buttonBuild");
                ((TabControl)find(f, "tabCriteria")).SelectedIndex = 1;
                ((CheckBox)find(f, "checkUseAttributes")).Checked = true;
                ((ComboBox)find(f, "comboHidden")).SelectedValue = AttributeState.Off;
                click(f, "buttonOK");
            }) == DialogResult.OK)
            {
                table[0].SearchCriteriaDs = criteria.SaveXML();
                save(mgr => new SearchData().update(table, mgr));
                Console.WriteLine("criteria saved: " + table[0].SearchCriteriaDs);
            }
        }

        static void pickDate()
        {
            DateTimeValue value = new DateTimeValue();
            if (show(new PickDateTime(value), f => click(f, "buttonOK")) == DialogResult.OK)
                Console.WriteLine("date: {0:d} relative {1}, time active {2}", value.DatePart.Absolute, value.DatePart.RelativeDate, value.TimePart.Active);
        }

        static void editTargets()
        {
            TargetList list = new TargetList { Dock = DockStyle.Fill, SearchId = s_nSearchId };
            Form form = new Form { Text = "Targets", Width = 520, Height = 300 };
            Button buttonSave = new Button { Name = "buttonSave", Text = "Save", Dock = DockStyle.Bottom };
            buttonSave.Click += delegate
            {
                if (!list.isValid())
                    return;
                save(mgr => list.update(mgr, s_nSearchId));
                form.DialogResult = DialogResult.OK;
            };
            form.Controls.Add(list);
            form.Controls.Add(buttonSave);
            if (show(form, f => click(f, "buttonSave")) == DialogResult.OK)
                Console.WriteLine("targets saved: {0}", list.getTargetCount());
        }

        static void clientConfig()
        {
            ClientConfig config = new ClientConfig();
            config.load();
            BaseWiz wiz = new BaseWiz { Text = "Client configuration", WizConfig = config };
            wiz.AddStep("ServerIP", new ServerIP());
            if (show(wiz, f => wiz.MoveNext()) == DialogResult.OK)
            {
                config.save();
                Console.WriteLine("server IP validation saved: type {0}", config.ServerIP.Type);
            }
        }

        /// <summary>
        /// The transport step the host's "Transport" step would lead to, on the search's settings.
        /// </summary>
        static void targetWizard(BaseWizInteriorStep step, TransportType type)
        {
            TargetConfig config = new TargetConfig { SearchId = s_nSearchId };
            config.TransportType = type;
            BaseWiz wiz = new BaseWiz { Text = "Target: " + type, WizConfig = config };
            wiz.AddStep(step.GetType().Name, step);
            if (show(wiz, f => wiz.MoveNext()) == DialogResult.OK)
            {
                save(mgr => config.save(mgr));
                Console.WriteLine("transport saved: {0}, current user {1}", config.TransportType, config.AuthenticateWithCurrentUser);
            }
        }

        static void showControl(Control control, string strTitle)
        {
            Form form = new Form { Text = strTitle, Width = 400, Height = 200 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            show(form, f => { });
        }

        static void targetTree()
        {
            TargetTreeView tree = new TargetTreeView();
            foreach (DSSearchTarget.TargetRow row in new SearchTargetData().getSearchTarget(s_nSearchId))
                tree.Nodes.Add(new TreeNode(row.TargetNm) { Tag = row.TargetId });
            showControl(tree, "Target tree");
            Console.WriteLine("target tree: {0} targets", tree.Nodes.Count);
        }

        /// <summary>
        /// The results window: the computers of the search's last run, a resizer and the found files, with
        /// copy, delete and export.
        /// </summary>
        static void browseFiles()
        {
            DSSearchRun.SearchRunHistoryDataTable tableRuns = new SearchRunData().getSearchRunHistory(s_nSearchId);
            if (tableRuns.Rows.Count == 0)
            {
                Console.WriteLine("The search has no run to show.");
                return;
            }
            int nRunId = (int)tableRuns.Rows[tableRuns.Rows.Count - 1]["SearchRunId"];
            DSSearchComputer.ComputerSummaryDataTable tableComputers = new SearchComputerData().getSearchComputerSummary(nRunId);
            ListBox listComputers = new ListBox { Dock = DockStyle.Left, DisplayMember = "SearchComputerNm", ValueMember = "SearchComputerId" };
            ComputerFileList fileList = new ComputerFileList { Dock = DockStyle.Fill };
            Button buttonExport = new Button { Name = "buttonExport", Text = "Export...", Dock = DockStyle.Bottom };
            Form form = new Form { Text = "Found files", Width = 800, Height = 400 };
            form.Controls.AddRange(new Control[] { fileList, new PanelResizer { Dock = DockStyle.Left, Width = 4, ResizeControl = listComputers }, listComputers, buttonExport });
            Func<int> computerId = () => (int)listComputers.SelectedValue;
            listComputers.SelectedIndexChanged += delegate { fileList.loadFileList(computerId()); };
            listComputers.DataSource = tableComputers;
            fileList.CopySelectedFilesEvent += delegate { fileAction(new CopyFileActionFactory(), computerId(), fileList.getSelectedComputerFileList()); };
            fileList.DeleteSelectedFilesEvent += delegate { fileAction(new DeleteFileActionFactory(), computerId(), fileList.getSelectedComputerFileList()); };
            buttonExport.Click += delegate { export(nRunId, computerId(), fileList.getSelectedComputerFileList()); };
            show(form, f =>
            {
                fileList.loadFileList(computerId());
                DataGridView grid = (DataGridView)find(fileList, "gridFileList");
                Console.WriteLine("found files: {0}", grid.Rows.Count);
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                fileAction(new CopyFileActionFactory(), computerId(), fileList.getSelectedComputerFileList());
                fileAction(new DeleteFileActionFactory(), computerId(), fileList.getSelectedComputerFileList());
                click(f, "buttonExport");
            });
        }

        /// <summary>
        /// Asks for the options, runs the action on each computer chosen (on a thread, waited for), then shows its details.
        /// </summary>
        static void fileAction(IFileActionFactory factory, int nComputerId, List<int> listFileIds)
        {
            bool bCopy = factory is CopyFileActionFactory;
            FileActionParms parms = new FileActionParms();
            parms.loadFromHistory(CopyOptionsHistory, "");
            DSSearchComputer.SearchComputerRow rowComputer = new SearchComputerData().getSearchComputer(nComputerId)[0];
            Form dlg = bCopy ? (Form)new CopyFileOptions(parms, rowComputer.SearchComputerNm, listFileIds.Count)
                : new DeleteFileOptions(parms, rowComputer.SearchComputerNm, listFileIds.Count);
            string strCopyTo = Path.Combine(s_strWorkDir, "copies");
            if (show(dlg, f =>
            {
                if (bCopy)
                {
                    Directory.CreateDirectory(strCopyTo);
                    find(f, "comboCopyTo").Text = strCopyTo;
                }
                click(f, "buttonStart");
            }) != DialogResult.OK)
                return;
            if (bCopy)
                parms.saveToHistory(CopyOptionsHistory);

            List<FileAction> listActions = new List<FileAction>();
            foreach (DSSearchComputer.ComputerSummaryRow row in new SearchComputerData().getSearchComputerSummary(rowComputer.SearchRunId))
            {
                if (!parms.AllComputers && row.SearchComputerId != nComputerId)
                    continue;
                FileAction action = factory.newFileAction();
                if (parms.AllComputers || parms.AllFiles)
                    action.init(parms, row);
                else
                    action.init(parms, rowComputer, listFileIds);
                action.FileActionFinished += (s, e) => Console.WriteLine("{0}: {1}", ((FileAction)s).SearchComputerNm, e.FinalMessage);
                Thread thread = new Thread(action.startAction);
                thread.Start();
                thread.Join();
                listActions.Add(action);
            }
            foreach (FileAction action in listActions)
                if (action.getFileStatusDS() != null)
                    show(new FileActionDetail(action), f =>
                    {
                        foreach (DSFileAction.FileStatusRow row in action.getFileStatusDS().FileStatus.Rows)
                            Console.WriteLine("  {0} -> {1} {2}", row.RemoteFileDs, row.IsNull("LocalFileDs") ? "" : row.LocalFileDs, row.IsNull("MessageDs") ? "ok" : row.MessageDs);
                    });
        }

        /// <summary>
        /// Asks for the export choices and writes the chosen results through ExportMgr.
        /// </summary>
        static void export(int nRunId, int nComputerId, List<int> listFileIds)
        {
            ExportResult dlg = new ExportResult();
            dlg.Format.loadFromHistory();
            dlg.Format.ComputerSelected = true;
            dlg.Format.FileSelected = listFileIds.Count > 0;
            dlg.Format.ContentSearch = true;
            string strFile = Path.Combine(s_strWorkDir, "export.csv");
            if (show(dlg, f =>
            {
                ((RadioButton)find(f, "radioFile")).Checked = true;
                find(f, "comboFile").Text = strFile;
                ((ComboBox)find(f, "comboFormat")).SelectedValue = ExportFormatType.CSV;
                click(f, "buttonSave");
            }) != DialogResult.Yes)
                return;
            ExportMgr mgrExport = new ExportMgr();
            MemoryStream streamXml = new MemoryStream();
            if (dlg.Format.ExportAllComputers)
                mgrExport.exportSearchRun(nRunId, streamXml, "");
            else if (dlg.Format.ExportAllFiles)
                mgrExport.exportComputer(nComputerId, streamXml);
            else
                mgrExport.exportFileList(nComputerId, listFileIds.ToArray(), streamXml);
            streamXml.Position = 0;
            MemoryStream streamOut = new MemoryStream();
            mgrExport.formatExportXml(streamXml, streamOut, dlg.Format);
            if (dlg.Format.ExportToClipboard)
                Clipboard.SetText(System.Text.Encoding.UTF8.GetString(streamOut.ToArray()));
            else
                using (FileStream file = new FileStream(dlg.Format.ExportFile, dlg.Format.OverwriteFile ? FileMode.Create : FileMode.Append))
                    streamOut.WriteTo(file);
            Console.WriteLine("exported {0} bytes{1}", streamOut.Length, dlg.Format.ExportToClipboard ? " to the clipboard" : " to " + dlg.Format.ExportFile);
            if (s_bAuto)
                Console.Write(File.ReadAllText(dlg.Format.ExportFile));
        }
    }
}
