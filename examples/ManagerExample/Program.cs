// Example host for the Manager library (003), which has no main window: it opens each control,
// dialog and wizard step on a database and does the host's part (loading and saving around them).
//   ManagerExample.exe <db file> [job]     a button per job, or the one job named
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

        static int m_nSearchId;
        static string m_strWorkDir;

        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: ManagerExample.exe <db file> [criteria|date|targets|clientconfig|pipe|adminshare|files|contentdeleted|targettree]");
                return 2;
            }
            string strDb = Path.GetFullPath(args[0]);
            m_strWorkDir = strDb + ".files";
            DB.setDBLocation(strDb);
            ConnectionMgr.init();
            m_nSearchId = getSearch();

            Dictionary<string, Action> jobs = new Dictionary<string, Action>();
            jobs.Add("criteria", new Action(editCriteria));
            jobs.Add("date", new Action(pickDate));
            jobs.Add("targets", new Action(editTargets));
            jobs.Add("clientconfig", new Action(clientConfig));
            jobs.Add("pipe", new Action(transportPipe));
            jobs.Add("adminshare", new Action(transportAdminShare));
            jobs.Add("files", new Action(browseFiles));
            jobs.Add("contentdeleted", new Action(contentDeleted));
            jobs.Add("targettree", new Action(targetTree));
            if (args.Length > 1 && jobs.ContainsKey(args[1]))
                jobs[args[1]]();
            else
            {
                FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
                foreach (KeyValuePair<string, Action> job in jobs)
                {
                    Button button = new Button { Text = job.Key, Width = 120, Tag = job.Value };
                    button.Click += new EventHandler(jobButton_Click);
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
        /// A job button's Click: runs the job the button holds in its Tag.
        /// </summary>
        static void jobButton_Click(object sender, EventArgs e)
        {
            Action job = (Action)((Button)sender).Tag;
            job();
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

            Directory.CreateDirectory(Path.Combine(m_strWorkDir, "sample", "docs"));
            foreach (string strName in new string[] { "notes.txt", "plan.txt", "docs/report.txt", "docs/todo.txt" })
                File.WriteAllText(Path.Combine(m_strWorkDir, "sample", strName), "the key word is in " + strName + "\n");
            SearchCriteriaWrapper criteria = new SearchCriteriaWrapper { FileName = "*.txt", ContainingText = "key", LookIn = Path.Combine(m_strWorkDir, "sample") };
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
                Func<string, string> attr = new Func<string, string>(doc.DocumentElement.GetAttribute);
                tableFile.Rows.Add(null, attr("name"), attr("path"), attr("type"), attr("folder"), DateTime.Parse(attr("modified")),
                    rowComputer.SearchComputerId, int.Parse(attr("hits")), strResult, long.Parse(attr("size")));
            }
            mgrUpd = new UpdateMgr();
            new SearchComputerFileData().update(tableFile, mgrUpd);
            mgrUpd.update();
            return tableSearch[0].SearchId;
        }

        /// <summary>
        /// Shows the dialog and prints how it was closed.
        /// </summary>
        static DialogResult show(Form form)
        {
            DialogResult result = form.ShowDialog();
            Console.WriteLine("{0}: {1}", form.Text, result);
            return result;
        }

        static void editCriteria()
        {
            DSSearch.SearchDataTable table = new SearchData().getSearch(m_nSearchId);
            SearchCriteriaWrapper criteria = new SearchCriteriaWrapper();
            criteria.LoadXML(table[0].SearchCriteriaDs, false);
            SearchCriteria form = new SearchCriteria(criteria, false);
            if (show(form) == DialogResult.OK)
            {
                table[0].SearchCriteriaDs = criteria.SaveXML();
                UpdateMgr mgrUpd = new UpdateMgr();
                new SearchData().update(table, mgrUpd);
                mgrUpd.update();
                Console.WriteLine("criteria saved: " + table[0].SearchCriteriaDs);
            }
        }

        static void pickDate()
        {
            DateTimeValue value = new DateTimeValue();
            if (show(new PickDateTime(value)) == DialogResult.OK)
                Console.WriteLine("date: {0:d} relative {1}, time active {2}", value.DatePart.Absolute, value.DatePart.RelativeDate, value.TimePart.Active);
        }

        static void editTargets()
        {
            TargetList list = new TargetList { Dock = DockStyle.Fill, SearchId = m_nSearchId };
            Form form = new Form { Text = "Targets", Width = 520, Height = 300 };
            Button buttonSave = new Button { Name = "buttonSave", Text = "Save", Dock = DockStyle.Bottom };
            buttonSave.Click += new EventHandler(new TargetsSave(list, form).buttonSave_Click);
            form.Controls.Add(list);
            form.Controls.Add(buttonSave);
            if (show(form) == DialogResult.OK)
                Console.WriteLine("targets saved: {0}", list.getTargetCount());
        }

        /// <summary>
        /// The Targets form's Save button: saves the list, if valid, and closes the form with OK.
        /// </summary>
        class TargetsSave
        {
            TargetList m_controlTargets;
            Form m_formTargets;

            public TargetsSave(TargetList controlTargets, Form formTargets)
            {
                m_controlTargets = controlTargets;
                m_formTargets = formTargets;
            }

            public void buttonSave_Click(object sender, EventArgs e)
            {
                if (!m_controlTargets.isValid())
                    return;
                UpdateMgr mgrUpd = new UpdateMgr();
                m_controlTargets.update(mgrUpd, m_nSearchId);
                mgrUpd.update();
                m_formTargets.DialogResult = DialogResult.OK;
            }
        }

        static void clientConfig()
        {
            ClientConfig config = new ClientConfig();
            config.load();
            BaseWiz wiz = new BaseWiz { Text = "Client configuration", WizConfig = config };
            wiz.AddStep("ServerIP", new ServerIP());
            if (show(wiz) == DialogResult.OK)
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
            TargetConfig config = new TargetConfig { SearchId = m_nSearchId };
            config.TransportType = type;
            BaseWiz wiz = new BaseWiz { Text = "Target: " + type, WizConfig = config };
            wiz.AddStep(step.GetType().Name, step);
            if (show(wiz) == DialogResult.OK)
            {
                UpdateMgr mgrUpd = new UpdateMgr();
                config.save(mgrUpd);
                mgrUpd.update();
                Console.WriteLine("transport saved: {0}, current user {1}", config.TransportType, config.AuthenticateWithCurrentUser);
            }
        }

        static void transportPipe()
        {
            targetWizard(new TransportPipe(), TransportType.AutoPipeService);
        }

        static void transportAdminShare()
        {
            targetWizard(new TransportAdminShare(), TransportType.AdminShare);
        }

        static void contentDeleted()
        {
            showControl(new ContentDeletedMsg(), "Content deleted");
        }

        static void showControl(Control control, string strTitle)
        {
            Form form = new Form { Text = strTitle, Width = 400, Height = 200 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            show(form);
        }

        static void targetTree()
        {
            TargetTreeView tree = new TargetTreeView();
            foreach (DSSearchTarget.TargetRow row in new SearchTargetData().getSearchTarget(m_nSearchId))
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
            DSSearchRun.SearchRunHistoryDataTable tableRuns = new SearchRunData().getSearchRunHistory(m_nSearchId);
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
            FoundFiles files = new FoundFiles(nRunId, listComputers, fileList);
            listComputers.SelectedIndexChanged += new EventHandler(files.listComputers_SelectedIndexChanged);
            listComputers.DataSource = tableComputers;
            fileList.CopySelectedFilesEvent += new EventHandler(files.fileList_CopySelectedFiles);
            fileList.DeleteSelectedFilesEvent += new EventHandler(files.fileList_DeleteSelectedFiles);
            buttonExport.Click += new EventHandler(files.buttonExport_Click);
            show(form);
        }

        /// <summary>
        /// The results window's events: each acts on the computer chosen in the list and the files selected.
        /// </summary>
        class FoundFiles
        {
            int m_nRunId;
            ListBox m_listboxComputers;
            ComputerFileList m_controlFileList;

            public FoundFiles(int nRunId, ListBox listboxComputers, ComputerFileList controlFileList)
            {
                m_nRunId = nRunId;
                m_listboxComputers = listboxComputers;
                m_controlFileList = controlFileList;
            }

            int getComputerId()
            {
                return (int)m_listboxComputers.SelectedValue;
            }

            public void listComputers_SelectedIndexChanged(object sender, EventArgs e)
            {
                m_controlFileList.loadFileList(getComputerId());
            }

            public void fileList_CopySelectedFiles(object sender, EventArgs e)
            {
                fileAction(new CopyFileActionFactory(), getComputerId(), m_controlFileList.getSelectedComputerFileList());
            }

            public void fileList_DeleteSelectedFiles(object sender, EventArgs e)
            {
                fileAction(new DeleteFileActionFactory(), getComputerId(), m_controlFileList.getSelectedComputerFileList());
            }

            public void buttonExport_Click(object sender, EventArgs e)
            {
                export(m_nRunId, getComputerId(), m_controlFileList.getSelectedComputerFileList());
            }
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
            if (show(dlg) != DialogResult.OK)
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
                action.FileActionFinished += new FileAction.FileActionFinishedEventHandler(action_FileActionFinished);
                Thread thread = new Thread(new ThreadStart(action.startAction));
                thread.Start();
                thread.Join();
                listActions.Add(action);
            }
            foreach (FileAction action in listActions)
                if (action.getFileStatusDS() != null)
                    show(new FileActionDetail(action));
        }

        static void action_FileActionFinished(object sender, FileActionFinishedEventArgs args)
        {
            Console.WriteLine("{0}: {1}", ((FileAction)sender).SearchComputerNm, args.FinalMessage);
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
            if (show(dlg) != DialogResult.Yes)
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
        }
    }
}
