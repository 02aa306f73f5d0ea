-- SQLite schema of the EversenseHarmony model: one table per DbSet, with the table names, columns
-- and store types of the model EF builds for System.Data.SQLite. Run it once on a new database file.

CREATE TABLE "Addresses" (
    "AddressID" integer PRIMARY KEY AUTOINCREMENT,
    "AddressType_AddressTypeID" int NOT NULL
);

CREATE TABLE "AddressTypes" (
    "AddressTypeID" integer PRIMARY KEY AUTOINCREMENT
);

CREATE TABLE "Clinics" (
    "ClinicID" integer PRIMARY KEY AUTOINCREMENT,
    "ClinicAddressID" int NOT NULL
);

CREATE TABLE "Physicians" (
    "PhysicianID" integer PRIMARY KEY AUTOINCREMENT,
    "PhysicianAddressID" int NOT NULL
);

CREATE TABLE "AlertEvent_RawData" (
    "RawDataID" uniqueidentifier NOT NULL,
    PRIMARY KEY ("RawDataID")
);

CREATE TABLE "AlertEvents" (
    "AlertEventID" uniqueidentifier NOT NULL,
    "UserId" int NOT NULL,
    "ConcurrencyID" blob,
    "RecordNumber" int,
    "EventTypeID" int NOT NULL,
    "EventSubTypeID" int,
    "Value" int NOT NULL,
    "Deleted" bit NOT NULL,
    "DeviceID" nvarchar,
    "SensorID" nvarchar,
    "Comments" nvarchar,
    "EventDate" datetime NOT NULL,
    "TimePeriodID" int NOT NULL,
    "Intensity" int,
    "Flags" tinyint NOT NULL,
    "IsValid" bit NOT NULL,
    "CreatedDate" datetime,
    "CreatedBy" nvarchar,
    "UpdatedDate" datetime,
    "UpdatedBy" nvarchar,
    PRIMARY KEY ("AlertEventID")
);

CREATE TABLE "Apps" (
    "AppID" integer PRIMARY KEY AUTOINCREMENT
);

CREATE TABLE "Audits" (
    "AuditID" integer PRIMARY KEY AUTOINCREMENT
);

CREATE TABLE "C__MigrationHistory" (
    "MigrationId" nvarchar(128) NOT NULL,
    "ContextKey" nvarchar(128) NOT NULL,
    PRIMARY KEY ("MigrationId", "ContextKey")
);

CREATE TABLE "CalibrationEvent_RawData" (
    "RawDataID" uniqueidentifier NOT NULL,
    PRIMARY KEY ("RawDataID")
);

CREATE TABLE "CalibrationEvents" (
    "CalibrationEventID" uniqueidentifier NOT NULL,
    "UserId" int NOT NULL,
    "ConcurrencyID" blob,
    "RecordNumber" int,
    "EventTypeID" int NOT NULL,
    "EventSubTypeID" int,
    "Value" int NOT NULL,
    "Deleted" bit NOT NULL,
    "DeviceID" nvarchar,
    "SensorID" nvarchar,
    "Comments" nvarchar,
    "EventDate" datetime NOT NULL,
    "TimePeriodID" int NOT NULL,
    "Intensity" int,
    "Flags" tinyint NOT NULL,
    "IsValid" bit NOT NULL,
    "CreatedDate" datetime,
    "CreatedBy" nvarchar,
    "UpdatedDate" datetime,
    "UpdatedBy" nvarchar,
    PRIMARY KEY ("CalibrationEventID")
);

CREATE TABLE "Care_Followers" (
    "FollowerID" uniqueidentifier NOT NULL,
    "UserId" int NOT NULL,
    "FollowerCode" uniqueidentifier NOT NULL,
    "FollowerEmail" nvarchar,
    "ReferenceName" nvarchar,
    "AcceptedDate" datetime,
    "InvitationDate" datetime,
    "RemovedDate" datetime,
    "FollowerUserID" int NOT NULL,
    "Status" int NOT NULL,
    "OtherInfo" nvarchar,
    "CreatedDate" datetime,
    "CreatedBy" nvarchar,
    "UpdatedDate" datetime,
    "UpdatedBy" nvarchar,
    PRIMARY KEY ("FollowerID")
);

CREATE TABLE "Comments" (
    "CommentID" integer PRIMARY KEY AUTOINCREMENT
);

CREATE TABLE "CurrentValues" (
    "CGID" uniqueidentifier NOT NULL,
    "UserId" int NOT NULL,
    "CurrentGlucose" int,
    "CGTime" datetime,
    "GlucoseTrend" int,
    "SignalStrength" int,
    "BatteryStrength" int,
    "GraphImage" blob,
    "CreatedDate" datetime,
    "CreatedBy" nvarchar,
    "UpdatedDate" datetime,
    "UpdatedBy" nvarchar,
    PRIMARY KEY ("CGID")
);

CREATE TABLE "DeactivatedUsersLogs" (
    "DeactivatedUsersLogID" integer PRIMARY KEY AUTOINCREMENT
);

CREATE TABLE "Event_RawData" (
    "RawDataID" uniqueidentifier NOT NULL,
    "EventID" uniqueidentifier NOT NULL,
    "RawData" blob,
    PRIMARY KEY ("RawDataID")
);

CREATE TABLE "Events" (
    "EventID" uniqueidentifier NOT NULL,
    "ConcurrencyID" blob,
    "UserId" int NOT NULL,
    "RecordNumber" int,
    "EventTypeID" int NOT NULL,
    "EventSubTypeID" int,
    "Value" int NOT NULL,
    "Deleted" bit NOT NULL,
    "DeviceID" nvarchar,
    "SensorID" nvarchar,
    "Comments" nvarchar,
    "EventDate" datetime NOT NULL,
    "TimePeriodID" int NOT NULL,
    "Intensity" int,
    "Flags" tinyint NOT NULL,
    "IsValid" bit NOT NULL,
    "CreatedDate" datetime,
    "CreatedBy" nvarchar,
    "UpdatedDate" datetime,
    "UpdatedBy" nvarchar,
    PRIMARY KEY ("EventID")
);

CREATE TABLE "GCMRegistrations" (
    "GCMRegID" uniqueidentifier NOT NULL,
    "UserID" int NOT NULL,
    "UniqueSNo" nvarchar,
    "GCMRegKey" nvarchar,
    PRIMARY KEY ("GCMRegID")
);

CREATE TABLE "PatientEvent_RawData" (
    "RawDataID" uniqueidentifier NOT NULL,
    PRIMARY KEY ("RawDataID")
);

CREATE TABLE "PatientEvents" (
    "PatientEventID" uniqueidentifier NOT NULL,
    "UserId" int NOT NULL,
    "RecordNumber" nvarchar,
    "EventTypeID" int NOT NULL,
    "EventSubTypeID" int,
    "Value" int NOT NULL,
    "Deleted" bit NOT NULL,
    "DeviceID" nvarchar,
    "SensorID" nvarchar,
    "Comments" nvarchar,
    "EventDate" datetime NOT NULL,
    "TimePeriodID" int NOT NULL,
    "Intensity" int,
    "Flags" tinyint NOT NULL,
    "IsValid" bit NOT NULL,
    "CreatedDate" datetime,
    "CreatedBy" nvarchar,
    "UpdatedDate" datetime,
    "UpdatedBy" nvarchar,
    PRIMARY KEY ("PatientEventID")
);

CREATE TABLE "ReportMasters" (
    "ReportMasterID" integer PRIMARY KEY AUTOINCREMENT
);

CREATE TABLE "UserReportPrefs" (
    "UserReportPrefID" integer PRIMARY KEY AUTOINCREMENT,
    "ReportMaster_ReportMasterID" int NOT NULL
);

CREATE TABLE "Roles" (
    "Id" nvarchar(128) NOT NULL,
    "Name" nvarchar,
    "Description" nvarchar,
    PRIMARY KEY ("Id")
);

CREATE TABLE "Sensors" (
    "SensorID" uniqueidentifier NOT NULL,
    "UserId" int NOT NULL,
    "SensorSerialNo" nvarchar,
    "LinkedSensorID" nvarchar,
    "UnlinkedSensorID" nvarchar,
    "InsertionDateTime" datetime,
    "SensorMEP" nvarchar,
    "SensorMSP" float,
    "SensorReserveField1" nvarchar,
    "SensorReserveField2" int,
    "SensorReserveField3" float,
    "Active" bit,
    "CreatedDate" datetime,
    "CreatedBy" nvarchar,
    "UpdatedDate" datetime,
    "UpdatedBy" nvarchar,
    PRIMARY KEY ("SensorID")
);

CREATE TABLE "SnoozeSettings" (
    "SnoozeSettingID" integer PRIMARY KEY AUTOINCREMENT
);

CREATE TABLE "Transmitters" (
    "TransmitterID" uniqueidentifier NOT NULL,
    "UserId" int NOT NULL,
    "TransmitterSNo" nvarchar,
    "TransmitterName" nvarchar,
    "TransmitterAddress" nvarchar,
    "TransmitterModelNo" nvarchar,
    "TransmitterVersionNo" nvarchar,
    "TransmitterVersionExtnNo" nvarchar,
    "AlgorhtimParameterFormatVersion" int,
    "StartCalibrationPhaseDT" datetime,
    "CurrentCalibrationPhase" nvarchar,
    "TransmitterReserveField1" nvarchar,
    "TransmitterReserveField2" nvarchar,
    "TransmitterReserveField3" nvarchar,
    "SamplingInterval" int,
    "LastFaultCritical" nvarchar,
    "Active" bit,
    "TXReserveField1" int,
    "TxReserveField2" nvarchar,
    "TxReserveField3" float,
    "CreatedDate" datetime,
    "CreatedBy" nvarchar,
    "UpdatedDate" datetime,
    "UpdatedBy" nvarchar,
    PRIMARY KEY ("TransmitterID")
);

CREATE TABLE "UserClaims" (
    "Id" integer PRIMARY KEY AUTOINCREMENT,
    "User_UserID" int NOT NULL
);

CREATE TABLE "Users" (
    "UserID" integer PRIMARY KEY AUTOINCREMENT,
    "ConcurrencyID" blob,
    "UserName" nvarchar,
    "Email" nvarchar,
    "PasswordHash" nvarchar,
    "PasswordChanged" bit NOT NULL,
    "Active" bit NOT NULL,
    "LookupURL" uniqueidentifier NOT NULL,
    "TransmitterID" nvarchar,
    "SensorID" nvarchar,
    "UpdatedDate" datetime
);

CREATE TABLE "UserLogins" (
    "Id" integer PRIMARY KEY AUTOINCREMENT,
    "User_UserID" int NOT NULL
);

CREATE TABLE "UserProfiles" (
    "UserProfID" uniqueidentifier NOT NULL,
    "UserId" int NOT NULL,
    "ProfilePic" nvarchar,
    "Home" nvarchar,
    "Mobile" nvarchar,
    PRIMARY KEY ("UserProfID")
);

CREATE TABLE "UserSettings" (
    "UserSettingsID" uniqueidentifier NOT NULL,
    "UserId" int NOT NULL,
    "GlucoseUnitOfMeasureID" int NOT NULL,
    "GlucoseLowThreshold" int NOT NULL,
    "GlucoseHighThreshold" int NOT NULL,
    "GlucoseAlertLowThreshold" int NOT NULL,
    "GlucoseAlertHighThreshold" int NOT NULL,
    "GlucoseAlarmLowThreshold" int NOT NULL,
    "GlucoseAlarmHighThreshold" int NOT NULL,
    "RateOfChange" float,
    "PredectiveMins" int,
    "PreferencesUserSet" bit NOT NULL,
    "ReportFlags" tinyint NOT NULL,
    "ReportEventTypes" smallint NOT NULL,
    "ShowBanner" bit NOT NULL,
    "UpdatedDate" datetime,
    PRIMARY KEY ("UserSettingsID")
);

CREATE TABLE "UsersInRoles" (
    "UserId" nvarchar(128) NOT NULL,
    "RoleId" nvarchar(128) NOT NULL,
    PRIMARY KEY ("UserId", "RoleId")
);

CREATE TABLE "UserTxMaps" (
    "UserTxMapID" integer PRIMARY KEY AUTOINCREMENT
);
