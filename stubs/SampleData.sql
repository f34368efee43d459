-- Stand-in sample data, loaded by the host into a new database after src/Schema.sql, so that a new
-- user can try every screen. The rows the other modules would have written: reading cycles and
-- routes, accounts, one reading export (export schedule 2, run 1, a file per route) with its
-- routes and files, and the batch tasks. The module's own: instruction codes, import schedule 3
-- that has never run (batch task 3, schedule 3, in the future), and import schedule 2 whose runs
-- have finished (batch task 2, schedule 2): activity 2 (run 1, route RT200's file missing) and
-- activity 3 (its rerun 1 for RT200), with route details and imported and exception meters. No
-- reading import setup: the setup screen creates it. Every key is above 1.

INSERT INTO ReadingCycle (ReadingCycleKey, Code) VALUES (2, 'CYC01'), (3, 'CYC02');

INSERT INTO Route (RouteKey, RouteId, ReadingCycleKey) VALUES (2, 'RT100', 2), (3, 'RT200', 2), (4, 'RT300', 3);

INSERT INTO Account (AccountKey, Number) VALUES
	(2, '1000012345'), (3, '1000023456'), (4, '1000034567'), (5, '1000045678'), (6, '1000056789'), (7, '1000067890');

INSERT INTO InstructionCode (Code, Description, EffectiveDate, ExpireDate) VALUES
	('RD01', 'Read meter at the rear of the property', '2020-01-01 00:00:00', NULL),
	('KEY', 'Key held at the district office', '2023-03-01 00:00:00', '2099-12-31 00:00:00'),
	('DOG', 'Beware of dog', '2019-05-01 00:00:00', '2021-12-31 00:00:00');

INSERT INTO ReadingExportSchedule (ReadingExportScheduleKey, SenderCode, ReceiverCode, RunNumber, ExportType, ExportTemplateFile, IsConcatRoutesToOneFile)
	VALUES (2, 'WTRUTIL', 'MTRREAD', 1, 0, 'StandardMeterReading.xml', 0);

INSERT INTO ReadingExportActivity (ReadingExportActivityKey, ReadingExportScheduleKey, FileName) VALUES (2, 2, 'MR_WTRUTIL2.txt');

INSERT INTO ReadingExportRoute (ReadingExportRouteKey, ReadingExportScheduleKey, RouteKey, HaveBeenOverWrittenFlag) VALUES
	(2, 2, 2, 0), (3, 2, 3, 0), (4, 2, 4, 0);

INSERT INTO ReadingExportRouteDetail (ReadingExportRouteDetailKey, ReadingExportRouteKey, ReadingExportActivityKey, FileName) VALUES
	(2, 2, 2, 'MR_RT100.txt'), (3, 3, 2, 'MR_RT200.txt'), (4, 4, 2, 'MR_RT300.txt');

INSERT INTO Task (TaskKey, TaskName, TaskType, Moniker) VALUES
	(2, 'Water Meter Reading Import', 'Import', 'Welririx.MeterManagement.Water.MeterImportTaskApplet'),
	(3, 'Water Meter Reading Import', 'Import', 'Welririx.MeterManagement.Water.MeterImportTaskApplet');

INSERT INTO Schedule (ScheduleKey, TaskKey, ServerKey, StartingDate, ScheduleType, WeekOfMonth) VALUES
	(2, 2, 2, '2024-06-04 09:00:00', 0, 1),
	(3, 3, 2, '2030-01-15 06:00:00', 0, 1);

INSERT INTO ReadingImportSchedule (ReadingImportScheduleKey, ReadingExportScheduleKey, ScheduleKey, ImportType, IsSelfImport, IsRerun, IsCycleBased,
	ImportDirectoryPath, ImportFileTemplate, SenderCode, ReceiverCode, ImportRunNumber, IsRejectPriorMeterRead, IsRejectNonExportedRoute,
	IsResolveServiceRequest, IsProcessReadyToBill, AddedBy) VALUES
	(2, 2, 2, 1, 0, 1, 1, 'C:\MeterImport\', 'StandardMeterReading.xml', 'MTRREAD', 'WTRUTIL', 1, 1, 1, 1, 1, 'jsmith'),
	(3, 2, 3, 1, 0, 0, 1, 'C:\MeterImport\', 'StandardMeterReading.xml', 'MTRREAD', 'WTRUTIL', 1, 1, 1, 1, 1, 'jsmith');

INSERT INTO ReadingImportRoute (ReadingImportRouteKey, ReadingImportScheduleKey, ReadingExportRouteKey, RouteKey, CycleImportType, ImportFileName,
	DirectoryPath, IsRerunAllowed, IsExcludeFromImport) VALUES
	(2, 2, 2, 2, 1, 'RMMTRREADWTRUTIL2_RT100.txt', 'C:\MeterImport\', 1, 0),
	(3, 2, 3, 3, 1, 'RMMTRREADWTRUTIL2_RT200.txt', 'C:\MeterImport\', 1, 0),
	(4, 2, 4, 4, 1, 'RMMTRREADWTRUTIL2_RT300.txt', 'C:\MeterImport\', 1, 1),
	(5, 3, 2, 2, 1, 'RMMTRREADWTRUTIL2_RT100.txt', 'C:\MeterImport\', 1, 0),
	(6, 3, 3, 3, 1, 'RMMTRREADWTRUTIL2_RT200.txt', 'C:\MeterImport\', 1, 0),
	(7, 3, 4, 4, 1, 'RMMTRREADWTRUTIL2_RT300.txt', 'C:\MeterImport\', 1, 0);

-- Status: 3 Complete, 4 Failed, 5 Declined.
INSERT INTO ReadingImportActivity (ReadingImportActivityKey, ReadingImportScheduleKey, StartDateTime, StopDateTime, FileName, Status, RunNumber,
	RerunNumber, AddedBy) VALUES
	(2, 2, '2024-06-03 08:00:05', '2024-06-03 08:03:41', 'RMMTRREADWTRUTIL2_RT100.txt', 4, 1, 0, 'jsmith'),
	(3, 2, '2024-06-04 09:00:04', '2024-06-04 09:01:30', 'RMMTRREADWTRUTIL2_RT200.txt', 3, 1, 1, 'jsmith');

INSERT INTO ReadingImportRouteDetail (ReadingImportRouteDetailKey, ReadingImportActivityKey, ReadingImportRouteKey, ReadingExportRouteDetailKey,
	ImportFileName, Status, ImportedMeters, ExceptionMeters, Consumption, IsExcludedFromImport, UnHandledExceptionDesc) VALUES
	(2, 2, 2, 2, 'RMMTRREADWTRUTIL2_RT100.txt', 3, 3, 1, 152.5, 0, ''),
	(3, 2, 3, 3, 'NOT FOUND', 4, 0, 0, 0, 0, 'Import file RMMTRREADWTRUTIL2_RT200.txt not found in C:\MeterImport\'),
	(4, 2, 4, 4, '', 5, 0, 0, 0, 1, ''),
	(5, 3, 3, 3, 'RMMTRREADWTRUTIL2_RT200.txt', 3, 2, 1, 88.25, 0, '');

INSERT INTO ReadingImportMeterDetail (ReadingImportMeterDetailKey, ReadingImportRouteDetailKey, IsException, MeterId, AccountNumber, Address, RouteId,
	SequenceNumber, UnitType, ExceptionType, ErrorDescription, ReadingKey) VALUES
	(2, 2, 0, 'M-10001', '1000012345', '12 High Street', 'RT100', 10, 'Gallons', '', '', 5002),
	(3, 2, 0, 'M-10002', '1000023456', '14 High Street', 'RT100', 20, 'Gallons', '', '', 5003),
	(4, 2, 0, 'M-10003', '1000034567', '3 Mill Lane', 'RT100', 30, 'Cubic Feet', '', '', 5004),
	(5, 2, 1, 'M-10004', '1000045678', '5 Mill Lane', 'RT100', 40, 'Gallons', 'High Reading', 'Reading 98765 is above the high limit 12000', 5005),
	(6, 5, 0, 'M-20001', '1000056789', '1 Station Road', 'RT200', 10, 'Gallons', '', '', 5006),
	(7, 5, 0, 'M-20002', '1000067890', '2 Station Road', 'RT200', 20, 'Gallons', '', '', 5007),
	(8, 5, 1, 'M-29999', '', '', 'RT200', 99, '', 'Meter Not Found', 'Meter M-29999 is not on route RT200', 0);
