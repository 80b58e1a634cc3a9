-- The tables that QueryHelper.MvStationQuery joins and that ReadingRepository reads.
-- Every statement may run again on a loaded database.

CREATE TABLE IF NOT EXISTS "Organizations" (
    "Code" text PRIMARY KEY,
    "Name" text,
    "SubDomain" text,
    "SubDomainOld" text
);

CREATE TABLE IF NOT EXISTS "Brands" (
    "Code" text PRIMARY KEY,
    "Name" text
);

CREATE TABLE IF NOT EXISTS "RiverAreas" ("Id" uuid PRIMARY KEY, "Name" text);
CREATE TABLE IF NOT EXISTS "Watersheds" ("Id" uuid PRIMARY KEY, "Name" text);
CREATE TABLE IF NOT EXISTS "Provinces" ("Id" text PRIMARY KEY, "Name" text);
CREATE TABLE IF NOT EXISTS "Regencies" ("Id" text PRIMARY KEY, "Name" text);
CREATE TABLE IF NOT EXISTS "Districts" ("Id" text PRIMARY KEY, "Name" text);
CREATE TABLE IF NOT EXISTS "Villages" ("Id" text PRIMARY KEY, "Name" text);

CREATE TABLE IF NOT EXISTS "Stations" (
    "Id" uuid PRIMARY KEY,
    "OrganizationCode" text NOT NULL,
    "Photo" text,
    "NoRegister" text,
    "Name" text,
    "Slug" text,
    "Type" text,
    "Elevation" double precision,
    "Latitude" double precision,
    "Longitude" double precision,
    "TimeZone" text,
    "RiverAreaId" uuid,
    "WatershedId" uuid,
    "ProvinceId" text,
    "RegencyId" text,
    "DistrictId" text,
    "VillageId" text
);

CREATE TABLE IF NOT EXISTS "Devices" (
    "DeviceId" text PRIMARY KEY,
    "StationId" uuid NOT NULL,
    "BrandCode" text NOT NULL,
    "NoGsm" text,
    "InstalledDate" text,
    "Calibration" double precision
);

CREATE TABLE IF NOT EXISTS "AwlrSettings" (
    "StationId" uuid NOT NULL,
    "DeviceId" text NOT NULL,
    "UnitDisplay" text,
    "UnitSensor" text,
    "PeilschaalBasisValue" double precision,
    "PeilschaalBasisElevation" double precision,
    "KonstantaA" double precision,
    "KonstantaB" double precision,
    "Siaga1" double precision,
    "Siaga2" double precision,
    "Siaga3" double precision,
    "HeightMercu" double precision
);

CREATE TABLE IF NOT EXISTS "AwlrLastReadings" (
    "StationId" uuid NOT NULL,
    "DeviceId" text,
    "ReadingAt" timestamp,
    "WaterLevel" double precision,
    "WaterLevelElevation" double precision,
    "WaterLevelSensor" double precision,
    "Debit" double precision,
    "ChangeValue" double precision,
    "ChangeStatus" text,
    "WarningStatus" text,
    "WaterLevelMin" double precision,
    "WaterLevelMax" double precision,
    "Battery" double precision,
    "Signal" double precision
);

CREATE TABLE IF NOT EXISTS "ArrLastReadings" (
    "StationId" uuid NOT NULL,
    "DeviceId" text,
    "ReadingAt" timestamp,
    "Rainfall" double precision,
    "RainfallLastHour" double precision,
    "IntensityLastHour" integer,
    "Battery" double precision,
    "Signal" double precision
);

CREATE TABLE IF NOT EXISTS "AwlrArrLastReadings" (
    "StationId" uuid NOT NULL,
    "DeviceId" text,
    "ReadingAt" timestamp,
    "WaterLevel" double precision,
    "WaterLevelSensor" double precision,
    "WaterLevelElevation" double precision,
    "Debit" double precision,
    "ChangeValue" double precision,
    "ChangeStatus" text,
    "WarningStatus" text,
    "Rainfall" double precision,
    "RainfallLastHour" double precision,
    "IntensityLastHour" integer,
    "Battery" double precision,
    "Signal" double precision
);

CREATE TABLE IF NOT EXISTS "AwsLastReadings" (
    "StationId" uuid NOT NULL,
    "DeviceId" text,
    "ReadingAt" timestamp,
    "Humidity" double precision,
    "HumidityStatus" text,
    "Rainfall" double precision,
    "RainfallLastHour" double precision,
    "IntensityLastHour" integer,
    "Temperature" double precision,
    "SolarRadiation" double precision,
    "SunshineHour" double precision,
    "Pressure" double precision,
    "WindDirection" double precision,
    "WindDirectionStatus" text,
    "WindSpeed" double precision,
    "Evaporation" double precision,
    "Battery" double precision,
    "Signal" double precision
);

CREATE TABLE IF NOT EXISTS "VNotchLastReadings" (
    "StationId" uuid NOT NULL,
    "DeviceId" text,
    "ReadingAt" timestamp,
    "WaterLevel" double precision,
    "WaterLevelSensor" double precision,
    "Debit" double precision,
    "ChangeValue" double precision,
    "ChangeStatus" text,
    "Battery" double precision,
    "Signal" double precision
);

CREATE TABLE IF NOT EXISTS "WqmsLastReadings" (
    "StationId" uuid NOT NULL,
    "DeviceId" text,
    "ReadingAt" timestamp,
    "Temperature" double precision,
    "Ph" double precision,
    "Orp" double precision,
    "Turbidity" double precision,
    "Battery" double precision,
    "Signal" double precision
);
