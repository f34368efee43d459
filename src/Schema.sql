-- The water meter reading import module's database (SQLite), with the stand-in tables of the
-- platform's batch processing (Task, Schedule) and of the other modules whose rows it reads
-- (Route, ReadingCycle, Account). Booleans are 0 or 1; dates are text 'yyyy-MM-dd HH:mm:ss'.
-- The screens take a key of 1 or less for "not stored" or "none" (a self import stores 1 as its
-- export schedule, export route and route), so those columns are not foreign keys, and every
-- generated key starts at 2: sqlite_sequence is seeded with 1 for each table at the end.

CREATE TABLE InstructionCode (
	Code TEXT NOT NULL PRIMARY KEY,
	Description TEXT,
	EffectiveDate DATETIME,
	ExpireDate DATETIME
);

CREATE TABLE ReadingImportSetup (
	ReadingImportSetupKey INTEGER PRIMARY KEY AUTOINCREMENT,
	ImportType INTEGER,
	IsShowFileOpenDialog INTEGER,
	IsRejectNonExportedRoute INTEGER,
	IsForceExportSelection INTEGER,
	IsResolveServiceRequest INTEGER,
	IsProcessReadyToBill INTEGER,
	IsRejectPriorMeterRead INTEGER,
	ImportDirectoryPath TEXT,
	ImportFileTemplate TEXT,
	SenderCode TEXT,
	ReceiverCode TEXT
);

CREATE TABLE ReadingExportSchedule (
	ReadingExportScheduleKey INTEGER PRIMARY KEY AUTOINCREMENT,
	SenderCode TEXT,
	ReceiverCode TEXT,
	RunNumber INTEGER,
	ExportType INTEGER,
	ExportTemplateFile TEXT,
	IsConcatRoutesToOneFile INTEGER
);

CREATE TABLE ReadingExportActivity (
	ReadingExportActivityKey INTEGER PRIMARY KEY AUTOINCREMENT,
	ReadingExportScheduleKey INTEGER,
	FileName TEXT
);

CREATE TABLE ReadingExportRoute (
	ReadingExportRouteKey INTEGER PRIMARY KEY AUTOINCREMENT,
	ReadingExportScheduleKey INTEGER,
	RouteKey INTEGER,
	HaveBeenOverWrittenFlag INTEGER
);

CREATE TABLE ReadingExportRouteDetail (
	ReadingExportRouteDetailKey INTEGER PRIMARY KEY AUTOINCREMENT,
	ReadingExportRouteKey INTEGER,
	ReadingExportActivityKey INTEGER,
	FileName TEXT
);

CREATE TABLE ReadingImportSchedule (
	ReadingImportScheduleKey INTEGER PRIMARY KEY AUTOINCREMENT,
	ReadingExportScheduleKey INTEGER,
	ScheduleKey INTEGER,
	ImportType INTEGER,
	IsSelfImport INTEGER,
	IsRerun INTEGER,
	IsCycleBased INTEGER,
	ImportDirectoryPath TEXT,
	ImportFileTemplate TEXT,
	SenderCode TEXT,
	ReceiverCode TEXT,
	ImportRunNumber INTEGER,
	IsRejectPriorMeterRead INTEGER,
	IsRejectNonExportedRoute INTEGER,
	IsResolveServiceRequest INTEGER,
	IsProcessReadyToBill INTEGER,
	AddedBy TEXT
);

CREATE TABLE ReadingImportRoute (
	ReadingImportRouteKey INTEGER PRIMARY KEY AUTOINCREMENT,
	ReadingImportScheduleKey INTEGER,
	ReadingExportRouteKey INTEGER,
	RouteKey INTEGER,
	CycleImportType INTEGER,
	ImportFileName TEXT,
	DirectoryPath TEXT,
	IsRerunAllowed INTEGER,
	IsExcludeFromImport INTEGER
);

CREATE TABLE ReadingImportActivity (
	ReadingImportActivityKey INTEGER PRIMARY KEY AUTOINCREMENT,
	ReadingImportScheduleKey INTEGER,
	StartDateTime DATETIME,
	StopDateTime DATETIME,
	FileName TEXT,
	Status INTEGER,
	RunNumber INTEGER,
	RerunNumber INTEGER,
	AddedBy TEXT
);

CREATE TABLE ReadingImportRouteDetail (
	ReadingImportRouteDetailKey INTEGER PRIMARY KEY AUTOINCREMENT,
	ReadingImportActivityKey INTEGER,
	ReadingImportRouteKey INTEGER,
	ReadingExportRouteDetailKey INTEGER,
	ImportFileName TEXT,
	Status INTEGER,
	ImportedMeters INTEGER,
	ExceptionMeters INTEGER,
	Consumption REAL,
	IsExcludedFromImport INTEGER,
	UnHandledExceptionDesc TEXT
);

CREATE TABLE ReadingImportMeterDetail (
	ReadingImportMeterDetailKey INTEGER PRIMARY KEY AUTOINCREMENT,
	ReadingImportRouteDetailKey INTEGER,
	IsException INTEGER,
	MeterId TEXT,
	AccountNumber TEXT,
	Address TEXT,
	RouteId TEXT,
	SequenceNumber INTEGER,
	UnitType TEXT,
	ExceptionType TEXT,
	ErrorDescription TEXT,
	ReadingKey INTEGER
);

-- Stand-in: the platform's batch tasks and their schedules.
CREATE TABLE Task (
	TaskKey INTEGER PRIMARY KEY AUTOINCREMENT,
	TaskName TEXT,
	TaskType TEXT,
	Moniker TEXT
);

CREATE TABLE Schedule (
	ScheduleKey INTEGER PRIMARY KEY AUTOINCREMENT,
	TaskKey INTEGER,
	ServerKey INTEGER,
	StartingDate DATETIME,
	ScheduleType INTEGER,
	WeekOfMonth INTEGER
);

-- Stand-in: rows of the meter management and billing modules.
CREATE TABLE ReadingCycle (
	ReadingCycleKey INTEGER PRIMARY KEY AUTOINCREMENT,
	Code TEXT
);

CREATE TABLE Route (
	RouteKey INTEGER PRIMARY KEY AUTOINCREMENT,
	RouteId TEXT,
	ReadingCycleKey INTEGER
);

CREATE TABLE Account (
	AccountKey INTEGER PRIMARY KEY AUTOINCREMENT,
	Number TEXT
);

INSERT INTO sqlite_sequence (name, seq) VALUES
	('ReadingImportSetup', 1), ('ReadingExportSchedule', 1), ('ReadingExportActivity', 1), ('ReadingExportRoute', 1),
	('ReadingExportRouteDetail', 1), ('ReadingImportSchedule', 1), ('ReadingImportRoute', 1), ('ReadingImportActivity', 1),
	('ReadingImportRouteDetail', 1), ('ReadingImportMeterDetail', 1), ('Task', 1), ('Schedule', 1), ('ReadingCycle', 1),
	('Route', 1), ('Account', 1);
