using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Client;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Types;
using Welberix.DALNENOR.Shared;
using Xunit;

namespace Welberix.Tests.Data
{
    public class DataTests : DataTestBase
    {
        [Fact]
        public void NewIdsAndUpdatesCommitTogetherOrNotAtAll()
        {
            Assert.True(new DatabaseVersion().isDatabaseUpgraded());
            SearchRunData dataRun = new SearchRunData();
            DSSearchRun.SearchRunDataTable tableRun = dataRun.addNewSearchRun(5, "<criteria/>", SearchRunType.Manual, null);
            dataRun.addNewSearchRun(5, "<criteria/>", SearchRunType.Manual, tableRun);
            Assert.Equal(new[] { 2, 3 }, new[] { tableRun[0].SearchRunId, tableRun[1].SearchRunId });
            Assert.Equal(SearchRunStatus.Starting, tableRun[0].SearchRunStatusCd);

            DSSearchComputer.SearchComputerDataTable tableComputer = new DSSearchComputer.SearchComputerDataTable();
            newComputer(tableComputer, 2, SearchComputerStatus.Queueing);
            Assert.True(tableComputer[0].SearchComputerId <= 0);
            UpdateMgr mgrUpd = new UpdateMgr();
            dataRun.update(tableRun, mgrUpd);
            new SearchComputerData().update(tableComputer, mgrUpd);
            mgrUpd.update();
            newComputer(tableComputer, 3, SearchComputerStatus.Queueing);
            new SearchComputerData().update(tableComputer);
            Assert.Equal(new[] { 2, 3 }, new[] { tableComputer[0].SearchComputerId, tableComputer[1].SearchComputerId });
            Assert.Equal(36, new SearchComputerData().getSearchComputerByRunId(2)[0].SearchComputerGUIDDs.Length);

            // The second table repeats a stored key, so the new run is not kept either.
            DSSearchRun.SearchRunDataTable tableNewRun = dataRun.addNewSearchRun(5, "<criteria/>", SearchRunType.Manual, null);
            DSSearchComputer.SearchComputerDataTable tableDuplicate = new DSSearchComputer.SearchComputerDataTable();
            newComputer(tableDuplicate, 4, SearchComputerStatus.Queueing).SearchComputerId = 2;
            mgrUpd = new UpdateMgr();
            dataRun.update(tableNewRun, mgrUpd);
            new SearchComputerData().update(tableDuplicate, mgrUpd);
            Assert.ThrowsAny<Exception>(() => mgrUpd.update());
            Assert.Equal(4, tableNewRun[0].SearchRunId);
            Assert.Empty(dataRun.getSearchRun(4).Rows.Cast<object>());
            Assert.Single(dataRun.getSearchRun(3).Rows.Cast<object>());

            // The failed batch stays queued whole: with the key mended, the next update saves both.
            tableDuplicate[0].SearchComputerId = 9;
            mgrUpd.update();
            Assert.Single(dataRun.getSearchRun(4).Rows.Cast<object>());
            Assert.Single(new SearchComputerData().getSearchComputerByRunId(4).Rows.Cast<object>());
            Assert.Equal(DataRowState.Unchanged, tableNewRun[0].RowState);
        }

        [Fact]
        public void SearchesByNameAndRunHistoryInADateWindow()
        {
            int nSearchId = addSearch("Alpha");
            int nOtherId = addSearch("Beta");
            addRun(nSearchId, new DateTime(2020, 1, 1), SearchRunStatus.Finished);
            int nRunId = addRun(nSearchId, new DateTime(2021, 1, 1, 10, 0, 0), SearchRunStatus.Finished);
            addRun(nSearchId, new DateTime(2021, 2, 1), SearchRunStatus.Deleted);
            addRun(nSearchId, new DateTime(2022, 1, 1), SearchRunStatus.Finished);
            addRun(nOtherId, new DateTime(2021, 1, 1), SearchRunStatus.Finished);

            SearchData dataSearch = new SearchData();
            Assert.Equal(2, dataSearch.getSearch("%").Rows.Count);
            Assert.Equal(nSearchId, dataSearch.getSearch("alpha")[0].SearchId);
            DSSearchRun.SearchRunHistoryDataTable table = new SearchRunData().getSearchRunHistory(nSearchId, new DateTime(2020, 6, 1), new DateTime(2021, 6, 1));
            Assert.Equal(nRunId, Assert.Single(table.Rows.Cast<DSSearchRun.SearchRunHistoryRow>()).SearchRunId);
            Assert.Equal(new DateTime(2021, 1, 1, 10, 0, 0), table[0].SearchRunStartDt);
        }

        [Fact]
        public void ResolvedTargetsNameTheirGroups()
        {
            int nSearchId = addSearch("Targets");
            int nTop;
            SearchTargetData dataTarget = new SearchTargetData();
            DSSearchTarget.ResolvedTargetDataTable tableEmpty = dataTarget.getActiveTargetsForSearch(nSearchId, out nTop);
            Assert.Equal(Constant.NoId, nTop);
            Assert.Equal(TargetType.TargetGroup, tableEmpty.FindByTargetId(nTop).TargetTypeCd);

            DSSearchTarget.TargetDataTable tableEdit = dataTarget.getSearchTarget(nSearchId);
            tableEdit.Rows.Add(-2, "hosta", TargetType.HostName, TargetStatus.Active);
            tableEdit.Rows.Add(-3, "/tmp/hosts.txt", TargetType.FileList, TargetStatus.Active);
            tableEdit.Rows.Add(-4, "group", TargetType.TargetGroup, TargetStatus.Active);
            UpdateMgr mgrUpd = new UpdateMgr();
            dataTarget.update(tableEdit, mgrUpd, nSearchId);
            mgrUpd.update();
            int nGroup = tableEdit[2].TargetId;
            Welberix.DALNENOR.Data.Private.Util.execUpdate(new[] {
                "INSERT INTO Target VALUES (90, NULL, " + nGroup + ", 'hostb', 1, 1, 0, '/home')",
                "INSERT INTO Target VALUES (91, NULL, " + nGroup + ", 'gone', 1, 2, 0, NULL)",
                "INSERT INTO Target VALUES (92, NULL, " + tableEdit[1].TargetId + ", 'hostc', 1, 3, 0, NULL)" });

            DSSearchTarget.ResolvedTargetDataTable table = new SearchTargetData().getActiveTargetsForSearch(nSearchId, out nTop);
            Assert.Equal(3, new SearchTargetData().getSearchTarget(nSearchId).Rows.Count);
            Assert.Equal(new[] { "", "/tmp/hosts.txt", "group", "hosta", "hostb", "hostc" },
                table.Rows.Cast<DSSearchTarget.TargetRow>().Select(r => r.TargetNm).OrderBy(s => s, StringComparer.Ordinal));
            Assert.Equal(DBNull.Value, table.FindByTargetId(nTop)["TargetGroupId"]);
            Assert.Equal(nTop, (int)table.FindByTargetId(tableEdit[0].TargetId)["TargetGroupId"]);
            Assert.Equal(nGroup, (int)table.FindByTargetId(90)["TargetGroupId"]);
            Assert.Equal("/home", table.FindByTargetId(90)[table.columnResolvedTargetLookInDs]);
            Assert.Equal("", table.FindByTargetId(92)[table.columnResolvedTargetLookInDs]);
        }

        [Fact]
        public void ComputerDataIsKeptPerTypeAndReplaced()
        {
            int nComputerId = addComputer(addRun(addSearch("Blobs"), DateTime.Now, SearchRunStatus.Running), SearchComputerStatus.Running);
            SearchComputerData dataComputer = new SearchComputerData();
            UpdateMgr mgrUpd = new UpdateMgr();
            dataComputer.setComputerData(nComputerId, SearchComputerDataType.ClientLog, Encoding.UTF8.GetBytes("<masterlog/>"), mgrUpd);
            dataComputer.setComputerData(nComputerId, SearchComputerDataType.LookIn, new byte[] { 1, 2 }, mgrUpd);
            mgrUpd.update();
            mgrUpd = new UpdateMgr();
            dataComputer.setComputerData(nComputerId, SearchComputerDataType.LookIn, new byte[] { 3 }, mgrUpd);
            mgrUpd.update();

            Assert.Equal("<masterlog/>", Encoding.UTF8.GetString(dataComputer.getComputerData(nComputerId, SearchComputerDataType.ClientLog)));
            Assert.Equal(new byte[] { 3 }, dataComputer.getComputerData(nComputerId, SearchComputerDataType.LookIn));
            Assert.Null(dataComputer.getComputerData(nComputerId, SearchComputerDataType.CryptoKey));
        }

        [Fact]
        public void FoundFilesPageAfterAnIdAndWalkFirstToLast()
        {
            int nRunId = addRun(addSearch("Files"), DateTime.Now, SearchRunStatus.Running);
            int nComputerId = addComputer(nRunId, SearchComputerStatus.Running);
            int[] listIds = addFiles(nComputerId, "a.txt", "b.txt", "c.txt");
            addFiles(addComputer(nRunId, SearchComputerStatus.Running), "other.txt");

            SearchComputerFileData dataFile = new SearchComputerFileData();
            List<DSSearchComputerFile.SearchComputerFileRow> listWalk = new List<DSSearchComputerFile.SearchComputerFileRow>();
            for (DSSearchComputerFile.SearchComputerFileRow row = dataFile.getFirstSearchComputerFile(nComputerId); row != null; row = dataFile.getNextSearchComputerFile(row))
                listWalk.Add(row);
            Assert.Equal(listIds.OrderBy(n => n), listWalk.Select(r => r.SearchComputerFileId));
            Assert.Equal(new[] { "<a.txt/>", "<b.txt/>", "<c.txt/>" }, listWalk.Select(r => r.SearchComputerFileDataDs).OrderBy(s => s));
            Assert.Equal(listWalk.Skip(1).Select(r => r.SearchComputerFileNm), dataFile.getSearchComputerFileList(nComputerId, listWalk[0].SearchComputerFileId)
                .Rows.Cast<DSSearchComputerFile.SearchComputerFileRow>().Select(r => r.SearchComputerFileNm));
            Assert.Equal(2L, dataFile.getSearchComputerFile(listIds[1])[0]["ComputeFileSizeKB"]);
        }

        [Fact]
        public void ConfigAndHistoryValuesAndTheirDefaults()
        {
            ApplicationConfigData dataConfig = new ApplicationConfigData();
            ApplicationHistoryData dataHistory = new ApplicationHistoryData();
            Assert.Equal(Constant.NoId, dataConfig.getConfigInteger(Constant.Config_Port));
            Assert.True(dataConfig.getConfigBoolean(Constant.Config_DebugMode, true));
            Assert.False(dataConfig.getConfigBoolean(Constant.Config_InstallService));
            Assert.Equal("", dataConfig.getConfigString(Constant.Config_SearchClientPath));
            Assert.Null(dataConfig.getConfigBinary(Constant.Config_PublicKey));
            Assert.Equal("", dataHistory.getHistoryItem(Constant.FileNameHistory));

            UpdateMgr mgrUpd = new UpdateMgr();
            dataConfig.updateConfig(Constant.Config_Port, 7000, mgrUpd);
            dataConfig.updateConfig(Constant.Config_Port, 7001, mgrUpd);
            dataConfig.updateConfig(Constant.Config_SearchClientPath, "/opt/agent", mgrUpd);
            dataConfig.updateConfig(Constant.Config_InstallService, true, mgrUpd);
            dataConfig.updateConfig(Constant.Config_PublicKey, new byte[] { 9 }, mgrUpd);
            mgrUpd.update();
            dataConfig.updateConfig(Constant.Config_DebugMode, false);
            dataHistory.updateHistoryItem(Constant.FileNameHistory, "*.txt");
            dataHistory.updateHistoryItem(Constant.FileNameHistory, "*.doc");

            Assert.Equal(7001, dataConfig.getConfigInteger(Constant.Config_Port));
            Assert.Equal("/opt/agent", dataConfig.getConfigString(Constant.Config_SearchClientPath));
            Assert.True(dataConfig.getConfigBoolean(Constant.Config_InstallService));
            Assert.False(dataConfig.getConfigBoolean(Constant.Config_DebugMode, true));
            Assert.Equal(new byte[] { 9 }, dataConfig.getConfigBinary(Constant.Config_PublicKey));
            Assert.Equal("*.doc", dataHistory.getHistoryItem(Constant.FileNameHistory));
        }

        [Fact]
        public void ComputerRowChangedSinceReadIsNotSaved()
        {
            int nComputerId = addComputer(addRun(addSearch("Race"), DateTime.Now, SearchRunStatus.Running), SearchComputerStatus.Running);
            SearchComputerData data = new SearchComputerData();
            DSSearchComputer.SearchComputerDataTable table = data.getSearchComputer(nComputerId);
            data.cancelSearchComputer(nComputerId);
            table[0].SearchComputerStatusCd = SearchComputerStatus.WaitingForProgress;

            Assert.Throws<DBConcurrencyException>(() => data.update(table));
            Assert.Equal(SearchComputerStatus.CancelRequest, data.getSearchComputer(nComputerId)[0].SearchComputerStatusCd);
        }

        [Fact]
        public void DeletingRunResultsKeepsTheRunAsDeletedButNotWhileRunning()
        {
            int nSearchId = addSearch("Delete");
            int nRunId = addRun(nSearchId, DateTime.Now, SearchRunStatus.Finished);
            int nComputerId = addComputer(nRunId, SearchComputerStatus.Finished);
            addFiles(nComputerId, "a.txt");
            UpdateMgr mgrUpd = new UpdateMgr();
            new SearchComputerData().setComputerData(nComputerId, SearchComputerDataType.ClientLog, new byte[] { 1 }, mgrUpd);
            mgrUpd.update();
            int nRunningId = addRun(nSearchId, DateTime.Now, SearchRunStatus.Running);
            addFiles(addComputer(nRunningId, SearchComputerStatus.Running), "b.txt");

            SearchRunData dataRun = new SearchRunData();
            Assert.Equal(1, dataRun.getSearchRunHistory(nSearchId)[0].TargetSuccessNr);
            Exception excp = Assert.ThrowsAny<Exception>(() => dataRun.deleteSearchRunList(new List<int> { nRunId, nRunningId }, DeleteHistoryType.All));
            Assert.Equal("Search is still running.", excp.Message);
            Assert.NotNull(new SearchComputerFileData().getFirstSearchComputerFile(nComputerId));

            dataRun.deleteSearchRunList(new List<int> { nRunId }, DeleteHistoryType.All);
            Assert.Equal(SearchRunStatus.Deleted, dataRun.getSearchRun(nRunId)[0].SearchRunStatusCd);
            Assert.Single(new SearchComputerData().getSearchComputerByRunId(nRunId).Rows.Cast<object>());
            Assert.Null(new SearchComputerFileData().getFirstSearchComputerFile(nComputerId));
            Assert.Null(new SearchComputerData().getComputerData(nComputerId, SearchComputerDataType.ClientLog));
            Assert.Equal(new[] { nRunningId }, dataRun.getSearchRunHistory(nSearchId).Rows.Cast<DSSearchRun.SearchRunHistoryRow>().Select(r => r.SearchRunId));
        }

        [Fact]
        public void DatabaseUsagePerRunAndCompacting()
        {
            int nSearchId = addSearch("Usage");
            int nRunId = addRun(nSearchId, DateTime.Now, SearchRunStatus.Finished);
            int nComputerId = addComputer(nRunId, SearchComputerStatus.Finished);
            int nIdleId = addComputer(nRunId, SearchComputerStatus.Finished);
            addFiles(nComputerId, "ab", "cde");
            UpdateMgr mgrUpd = new UpdateMgr();
            new SearchComputerData().setComputerData(nComputerId, SearchComputerDataType.ClientLog, new byte[100], mgrUpd);
            mgrUpd.update();
            int nEmptyRunId = addRun(nSearchId, DateTime.Now, SearchRunStatus.Finished);

            DatabaseUsageData dataUsage = new DatabaseUsageData();
            DSDatabaseUsage dsetUsage = new DSDatabaseUsage();
            dataUsage.getSearchRunUsage(nRunId, dsetUsage);
            DSDatabaseUsage.SearchRunUsageRow[] listComputers = dsetUsage.SearchRunUsage.Select("", "SearchComputerId").Cast<DSDatabaseUsage.SearchRunUsageRow>().ToArray();
            Assert.Equal(new[] { nComputerId, nIdleId }, listComputers.Select(r => r.SearchComputerId));
            Assert.Equal(new object[] { 2, 11L, 15L }, new object[] { listComputers[0].FileCountNr, listComputers[0].FileContentSizeNr, listComputers[0].FileDataSizeNr });
            Assert.Equal(0, listComputers[1].FileCountNr);

            dataUsage.getSearchUsage(dsetUsage);
            DSDatabaseUsage.SearchUsageRow rowRun = (DSDatabaseUsage.SearchUsageRow)dsetUsage.SearchUsage.Rows.Find(nRunId);
            Assert.Equal(new object[] { 2, 11L, 100L }, new object[] { rowRun.FileCountNr, rowRun.FileContentSizeNr, rowRun.OtherDataSizeNr });
            Assert.Equal(0L, ((DSDatabaseUsage.SearchUsageRow)dsetUsage.SearchUsage.Rows.Find(nEmptyRunId)).OtherDataSizeNr);

            DatabaseUsageData.compactDatabase();
            Assert.Equal(new FileInfo(m_strFile).Length, dataUsage.getDBSize());
            Assert.NotNull(new SearchComputerFileData().getFirstSearchComputerFile(nComputerId));
        }

        [Fact]
        public void SubscriberIsToldOfACommittedUpdateWhenChangesAreSent()
        {
            int nCalls = 0;
            DataChanged notify = () => nCalls++;
            UpdateNotificationMgr mgrNotify = new UpdateNotificationMgr();
            mgrNotify.subscribe("SearchRun", notify);
            try
            {
                addRun(addSearch("Notify"), DateTime.Now, SearchRunStatus.Starting);
                UpdateNotificationMgr.sendChanges();
                Assert.Equal(0, nCalls);
                Thread.Sleep((Constant.NotificationDelaySecs + 1) * 1000);
                UpdateNotificationMgr.sendChanges();
                UpdateNotificationMgr.sendChanges();
                Assert.Equal(1, nCalls);
            }
            finally
            {
                mgrNotify.unsubscribe("SearchRun", notify, "");
            }
        }
    }
}
