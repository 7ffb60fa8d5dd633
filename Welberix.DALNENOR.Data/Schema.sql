-- Database schema (SQLite dialect behind the SQL Server Compact stand-in). ConnectionMgr.init() runs this
-- script once, on a new database file. Id and code columns are INT so they read back as Int32.
CREATE TABLE DatabaseVersion (DatabaseVersionNr INT NOT NULL);
INSERT INTO DatabaseVersion (DatabaseVersionNr) VALUES (3);

CREATE TABLE NEXTIDENTIFIER (NEXTIDENTIFIERTABLENM NVARCHAR(128) NOT NULL PRIMARY KEY, NEXTIDENTIFIERNR INT NOT NULL);

CREATE TABLE Search (SearchId INT NOT NULL PRIMARY KEY, SearchNm NVARCHAR(255) NOT NULL, SearchCriteriaDs NTEXT NOT NULL,
  TransportTypeCd INT NOT NULL, SearchUserNm NVARCHAR(255) NULL, SearchStatusCd INT NOT NULL);

CREATE TABLE SearchRun (SearchRunId INT NOT NULL PRIMARY KEY, SearchId INT NOT NULL, SearchRunStartDt DATETIME NOT NULL,
  SearchRunEndDt DATETIME NULL, SearchRunCriteriaDs NTEXT NOT NULL, SearchRunStatusCd INT NOT NULL, SearchRunTypeCd INT NOT NULL);
CREATE INDEX IX_SearchRun_Search ON SearchRun (SearchId);

CREATE TABLE SearchComputerStatus (SearchComputerStatusCd INT NOT NULL PRIMARY KEY, SearchComputerStatusShortDs NVARCHAR(50) NOT NULL);
INSERT INTO SearchComputerStatus (SearchComputerStatusCd, SearchComputerStatusShortDs) VALUES
  (0, 'None'), (1, 'Starting'), (2, 'Waiting for progress'), (3, 'Running'), (4, 'Finished'), (5, 'Not responding'),
  (6, 'Cancelled'), (7, 'Error'), (8, 'Client not started'), (9, 'Results ready'), (10, 'Queueing'),
  (11, 'Waiting for results'), (12, 'Cancelling'), (13, 'Cancel requested'), (14, 'Retrieving results');

CREATE TABLE SearchComputer (SearchComputerId INT NOT NULL PRIMARY KEY, SearchRunId INT NOT NULL, SearchComputerNm NVARCHAR(255) NOT NULL,
  SearchComputerDs NVARCHAR(4000) NOT NULL, SearchComputerGUIDDs NVARCHAR(40) NOT NULL, SearchComputerIPAddressDs NVARCHAR(255) NOT NULL,
  SearchComputerStatusCd INT NOT NULL, SearchComputerProgressDt DATETIME NOT NULL, SearchComputerResponsiveIn NCHAR(1) NOT NULL,
  SearchComputerLogHasErrorsIn NCHAR(1) NOT NULL, TransportTypeCd INT NOT NULL, SearchComputerTotalFileCountNr INT NOT NULL,
  SearchComputerTotalFileHitNr INT NOT NULL, SearchComputerTotalFileSizeNr BIGINT NOT NULL,
  SearchComputerProgressCurrentNr INT NOT NULL, SearchComputerProgressTotalNr INT NOT NULL);
CREATE INDEX IX_SearchComputer_Run ON SearchComputer (SearchRunId);

-- Data kept per search computer, by SearchComputerDataType: 1 the client's key, 2 the merged log, 3 the look-in list.
CREATE TABLE SearchComputerData (SearchComputerId INT NOT NULL, SearchComputerDataTypeCd INT NOT NULL, SearchComputerDataDs IMAGE NOT NULL,
  PRIMARY KEY (SearchComputerId, SearchComputerDataTypeCd));

CREATE TABLE SearchComputerFile (SearchComputerFileId INT NOT NULL PRIMARY KEY, SearchComputerFileNm NVARCHAR(255) NOT NULL,
  SearchComputerFilePathNm NVARCHAR(1024) NOT NULL, SearchComputerFileTypeDs NVARCHAR(255) NOT NULL, SearchComputerFileFolderIn NCHAR(1) NOT NULL,
  SearchComputerFileModifiedDt DATETIME NOT NULL, SearchComputerId INT NOT NULL, SearchComputerFileHitCountNr INT NOT NULL,
  SearchComputerFileDataDs NTEXT NOT NULL, SearchComputerFileSizeNr BIGINT NOT NULL);
CREATE INDEX IX_SearchComputerFile_Computer ON SearchComputerFile (SearchComputerId, SearchComputerFileId);

CREATE TABLE TargetType (TargetTypeCd INT NOT NULL PRIMARY KEY, TargetTypeShortDs NVARCHAR(50) NOT NULL);
INSERT INTO TargetType (TargetTypeCd, TargetTypeShortDs) VALUES
  (1, 'Host name'), (2, 'IP address'), (3, 'IP range'), (4, 'Target group'), (5, 'Network group'), (6, 'File list');

-- A search's targets hang off its top-level group row (TargetGroupId NULL); a group's members name it in TargetGroupId.
CREATE TABLE Target (TargetId INT NOT NULL PRIMARY KEY, SearchId INT NULL, TargetGroupId INT NULL, TargetNm NVARCHAR(1024) NOT NULL,
  TargetTypeCd INT NOT NULL, TargetStatusCd INT NOT NULL, TargetGroupStatusCd INT NOT NULL, TargetLookInDs NTEXT NULL);
CREATE INDEX IX_Target_Search ON Target (SearchId);
CREATE INDEX IX_Target_Group ON Target (TargetGroupId);

CREATE TABLE ApplicationConfig (ApplicationConfigId INT NOT NULL PRIMARY KEY, ApplicationConfigValueDs NTEXT NULL, ApplicationConfigBinaryDs IMAGE NULL);

CREATE TABLE ApplicationHistory (ApplicationHistoryId INT NOT NULL PRIMARY KEY, ApplicationHistoryValueDs NTEXT NOT NULL);
