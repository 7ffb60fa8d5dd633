/*
 * Loads a saved search by name, runs it, and exports its results to a file. Criteria come from the
 * search row's stored XML and targets from a TargetCollection; both are built on first access and
 * cached. RunSearch starts a manual run through SearchMgr and blocks while a background monitor
 * thread watches that run. ExportResults writes the run's results as XML to a temporary stream,
 * then formats them into the file. Load must come first, and RunSearch must come before any
 * export.
 */
using System;
using System.IO;
using BkGnd = Welberix.DALNENOR.Monitor;
using System.Threading;
using Welberix.DALNENOR.Shared;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Types;
using Welberix.Search.Core;
using static Welberix.DALNENOR.Data.DSSearch;
using static Welberix.DALNENOR.Data.DSSearchTarget;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Core.Client;
namespace Welberix.DALNENOR.External {
	public class Search {
		/// <summary>
		/// Throws when the name matches zero rows or more than one, so a previously loaded search
		/// stays in place.
		/// </summary>
		public void Load(string strSearchName) {
			SearchData dataSearch = new SearchData();
			DSSearch.SearchDataTable tableSearch=dataSearch.getSearch(strSearchName);
			if (tableSearch.Rows.Count == 0)
				throw new Exception("Search name not found");
			if (tableSearch.Rows.Count > 1)
				throw new Exception("Search name is not unique");
			m_rowSearch=tableSearch[0];
			//invalidate criteria and targets so they are loaded again
			m_criteria=null;
			m_targets=null;
		}
		private DSSearch.SearchRow m_rowSearch;
		private SearchCriteria m_criteria;

		public SearchCriteria Criteria {
			get {
				if (m_criteria == null) {
					if (m_rowSearch==null)
						throw new Exception("Search not loaded");
					m_criteria=new SearchCriteria();
					// Built from the stored XML only once; a value assigned through the setter
					// replaces it until the next Load.
					m_criteria.LoadXML(m_rowSearch.SearchCriteriaDs,true);
				}
				return m_criteria;
			}
			set {
				m_criteria=value;
			}
		}
		public TransportType Transport {
			get {
				if (m_rowSearch==null)
					throw new Exception("Search not loaded");
				return (TransportType)m_rowSearch.TransportTypeCd;
			}
			set {
				m_rowSearch.TransportTypeCd=(int)value;
			}
		}
		private TargetCollection m_targets=null;
		public TargetCollection Targets {
			get {
				if (m_rowSearch==null)
					throw new Exception("Search not loaded");
				if (m_targets==null) {
					// The collection holds only the search id and reads its targets on first use,
					// so targets added through it stay in this cached instance.
					m_targets=new TargetCollection(m_rowSearch.SearchId);
				}
				return m_targets;
			}
		}
		public SearchAuthentication Authentication=new SearchAuthentication();
		
		public class SearchAuthentication {
			public string UserName="";
			public string Password="";
		}
		
		public void RunSearch() {
			if (m_rowSearch==null)
				throw new Exception("Search not loaded");
			SearchMgr mgr=new SearchMgr();
			// A non-empty user name is the only signal that credentials go to the manager.
			bool bCredentialsRequired=Authentication.UserName.Length>0;
			ResolvedTargetDataTable tableTargets=Targets.TargetDataTable;
			string strCriteria=Criteria.SaveXML();
			// The run id is kept so exportResults can find this run; it stays NoId until a run
			// starts.
			m_nSearchRunId=mgr.startManualSearch(m_rowSearch.SearchId,strCriteria,m_rowSearch.TransportTypeCd,tableTargets,bCredentialsRequired,Authentication.UserName, Authentication.Password);
            using (EventWaitHandle hFinishedEvent = new EventWaitHandle(false, EventResetMode.AutoReset))
            using (EventWaitHandle hStopEvent = new EventWaitHandle(false, EventResetMode.ManualReset))
            {
                BkGnd.Command.MonitorThread objMonitorThread = new BkGnd.Command.MonitorThread(hStopEvent, hFinishedEvent);
                // Nothing here sets the stop event, so the monitor runs until it signals the
                // finished event itself.
                Thread objThread = new Thread(new ParameterizedThreadStart(objMonitorThread.monitorSearchRun));
                objThread.Start(m_nSearchRunId);
                // The monitor is given this event as its finished event, so this blocks until the
                // run's monitoring has ended and neither event is used any more.
                hFinishedEvent.WaitOne();
            }
		}
		private int m_nSearchRunId=Constant.NoId;
		private void exportResults(string strFile,ExportFormat format) {
			if (m_nSearchRunId==Constant.NoId)
				throw new Exception("Search has not been run");
			// The raw XML goes to a temporary stream first, so it can be read back and transformed
			// into the target file.
			using(TemporaryStream tempStream=new TemporaryStream()) {
				ExportMgr mgr=new ExportMgr();
				Stream stream=tempStream.getStream();
				mgr.exportSearchRun(m_nSearchRunId,stream,"");
				using(Stream fileStream=File.Create(strFile)) {
					// Rewinds so formatting reads the exported XML from its start rather than from
					// where writing stopped.
					stream.Seek(0,SeekOrigin.Begin);
					mgr.formatExportXml(stream,fileStream,format);
					fileStream.Flush();
				}
			}
		}
		public void ExportResults(string strFile,string strXSLTransform) {
			ExportFormat format=new ExportFormat();
			// A custom transform disables the standard format types and passes the XSLT as a
			// string.
			format.FormatType=Welberix.DALNENOR.Data.Types.ExportFormatType.None;
			format.StandardFormat=false;
			format.CustomTransform=strXSLTransform;
			exportResults(strFile,format);
		}
		public void ExportResults(string strFile,ExportFormatType nFormatType) {
			ExportFormat format=new ExportFormat();
			// Only the type is set; the other ExportFormat fields keep whatever values its
			// constructor gives them.
			format.FormatType=nFormatType;
			exportResults(strFile,format);
		}
	}
}
