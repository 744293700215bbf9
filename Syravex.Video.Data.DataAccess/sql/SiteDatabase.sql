-- The site database on PostgreSQL (the data access layer's PostgreSqlDriver): the tables and
-- functions that the data access classes use, one section per caller. Loaded into an empty
-- database, e.g. psql -v ON_ERROR_STOP=1 -d syravex -f SiteDatabase.sql (run-tests.sh does so).
-- A stored procedure of the callers is a function of the same name; its OUT arguments are the
-- procedure's output parameters.

-- == SQL Server's functions that the callers' statements name ==
-- DataAccessBase.GetNextID: ISNULL(MAX(id), 0).
CREATE FUNCTION isnull(anycompatible, anycompatible) RETURNS anycompatible
    AS 'SELECT COALESCE($1, $2)' LANGUAGE sql IMMUTABLE;

-- ActiveRecordingTasksDM: the id of the row just inserted.
CREATE FUNCTION scope_identity() RETURNS numeric
    AS 'SELECT lastval()::numeric' LANGUAGE sql;

-- == DataAccessBase.TestConnection (Select 1 From Users2) ==
CREATE TABLE users2 (
    userid      serial PRIMARY KEY
);

-- == Recording (RecorderDTO) ==
CREATE TABLE recorders (
    recid       integer PRIMARY KEY,
    recname     varchar(100) NOT NULL,
    recdesc     varchar(255),
    ipaddress   varchar(64),
    isactive    boolean NOT NULL DEFAULT true
);

-- == ActiveRecordingTasksDM ==
CREATE TABLE activerecordingtasks (
    taskid      bigserial PRIMARY KEY,
    taskguid    uuid NOT NULL UNIQUE,
    camid       integer NOT NULL,
    userid      integer,
    description varchar(255),
    starttime   timestamp NOT NULL,
    endtime     timestamp NOT NULL
);

CREATE TABLE activerecordingtaskitems (
    taskid      bigint NOT NULL,
    recid       integer NOT NULL,
    rectaskguid uuid NOT NULL
);

-- == SchedulesQuery (RecordingScheduleDetailsDTO) ==
CREATE TABLE scheddetails (
    detailid    integer PRIMARY KEY,
    begtime     timestamp NOT NULL,
    endtime     timestamp NOT NULL,
    sunflg      boolean NOT NULL DEFAULT false,
    monflg      boolean NOT NULL DEFAULT false,
    tueflg      boolean NOT NULL DEFAULT false,
    wedflg      boolean NOT NULL DEFAULT false,
    thuflg      boolean NOT NULL DEFAULT false,
    friflg      boolean NOT NULL DEFAULT false,
    satflg      boolean NOT NULL DEFAULT false
);

CREATE TABLE schedgroups (
    schedid     integer NOT NULL,
    detailid    integer NOT NULL REFERENCES scheddetails (detailid),
    PRIMARY KEY (schedid, detailid)
);

-- == Audit ==
CREATE TABLE auditsettings (
    settingname  varchar(50) PRIMARY KEY,
    settingvalue integer NOT NULL
);
INSERT INTO auditsettings (settingname, settingvalue) VALUES ('AuditEnabled', 1), ('RetentionTime', 30);

CREATE TABLE audit (
    auditid         bigserial PRIMARY KEY,
    audittime       timestamp NOT NULL,
    username        varchar(100),
    hostname        varchar(100),
    applicationname varchar(100),
    message         text
);

-- == Server parts: 048's managers, 074's business layer, the stand-in site server ==
-- ACLManagerFactory, UsersDM, Bookmarks (the users and whether they administer the site);
-- UsersDM's Windows users (042's directory synchronization): the directory account's SID (null
-- for the site's own users) and whether the user may sign in.
CREATE TABLE users (
    userid          integer PRIMARY KEY,
    login           varchar(100) NOT NULL,
    isadministrator boolean NOT NULL DEFAULT false,
    sid             varchar(184),
    isactive        boolean NOT NULL DEFAULT true
);

-- ACLManagerFactory: the permissions (ACLPermissionFlags) each security object holds on a
-- privilege, for the whole privilege (componentid null) or for one component (a camera ID...).
CREATE TABLE aclprivilegepermissions (
    securityobjectid integer NOT NULL,
    privilegeid      uuid NOT NULL,
    componentid      varchar(100),
    permissions      integer NOT NULL
);

-- ACLManagerFactory: the security objects' privilege parameter values.
CREATE TABLE aclparametervalues (
    securityobjectid integer NOT NULL,
    parameterid      uuid NOT NULL,
    parametervalue   varchar(255),
    PRIMARY KEY (securityobjectid, parameterid)
);

-- CamerasDM (CameraDTO; its encoders part: the encoders each camera is viewed live and
-- recorded from), AudioVideo: the cameras (video sources) and the audio sources.
CREATE TABLE cameras (
    camid                integer PRIMARY KEY,
    camname              varchar(100) NOT NULL,
    intellistreamnumber  integer NOT NULL DEFAULT 0,
    isptz                boolean NOT NULL DEFAULT false,
    hasaudio             boolean NOT NULL DEFAULT false,
    liveencoderguid      uuid,
    recordingencoderguid uuid
);

CREATE TABLE audiosources (
    audioid     integer PRIMARY KEY,
    audioname   varchar(100) NOT NULL
);

-- CameraGroup: the camera group tree (the root group has no parent) and its cameras.
CREATE TABLE cameragroups (
    groupid       integer PRIMARY KEY,
    parentgroupid integer REFERENCES cameragroups (groupid),
    groupname     varchar(100) NOT NULL,
    isdefault     boolean NOT NULL DEFAULT false
);

CREATE TABLE cameragroupmembers (
    groupid     integer NOT NULL REFERENCES cameragroups (groupid) ON DELETE CASCADE,
    camid       integer NOT NULL REFERENCES cameras (camid) ON DELETE CASCADE,
    PRIMARY KEY (groupid, camid)
);

-- OutputRelaysDM: the output relays and their last known state ("ON", "OFF").
CREATE TABLE outputrelays (
    relayid     integer PRIMARY KEY,
    relayname   varchar(100) NOT NULL,
    camid       integer,
    relaystate  varchar(20)
);

-- Sequence: the tours (the table stands with the control center's ToursDM below).
-- Bookmarks, DatabaseGrooming: the bookmarks, kept until their expiration time.
CREATE TABLE bookmarks (
    bookmarkid     serial PRIMARY KEY,
    camid          integer NOT NULL,
    title          varchar(100),
    annotation     text,
    bookmarktime   timestamp NOT NULL,
    querystarttime timestamp NOT NULL,
    queryendtime   timestamp NOT NULL,
    userid         integer NOT NULL,
    expirationtime timestamp NOT NULL
);

-- GlobalSettings: the site's global settings and the bookmark spans (one row each).
CREATE TABLE bookmarkssettings (
    usefixedvalues boolean NOT NULL,
    prebuffertime  integer NOT NULL,
    postbuffertime integer NOT NULL
);
INSERT INTO bookmarkssettings (usefixedvalues, prebuffertime, postbuffertime) VALUES (false, 30, 30);

-- DatabaseGrooming: the investigations, kept until their expiration time.
CREATE TABLE investigations (
    investigationid   serial PRIMARY KEY,
    investigationname varchar(100) NOT NULL,
    expirationtime    timestamp
);

-- PrivilegesDM: the privileges, the kinds of security entity (SecurityEntityType) each is
-- defined for, and the privilege tree.
CREATE TABLE privileges (
    privilegeid               uuid PRIMARY KEY,
    privilegename             varchar(100) NOT NULL,
    localizationid            varchar(100),
    descriptionlocalizationid varchar(100)
);

CREATE TABLE privilegeentitytypes (
    privilegeid uuid NOT NULL REFERENCES privileges (privilegeid),
    entitytype  integer NOT NULL,
    isdefault   boolean NOT NULL DEFAULT false,
    PRIMARY KEY (privilegeid, entitytype)
);

CREATE TABLE privilegeassociations (
    parentid    uuid NOT NULL,
    childid     uuid NOT NULL,
    PRIMARY KEY (parentid, childid)
);

-- VideoFormatDM: the video formats and the one the site uses.
CREATE TABLE videoformats (
    formatid    integer PRIMARY KEY,
    formatname  varchar(50) NOT NULL,
    iscurrent   boolean NOT NULL DEFAULT false
);
INSERT INTO videoformats (formatid, formatname, iscurrent) VALUES (1, 'NTSC', true), (2, 'PAL', false);

-- MediaGatewayDM: the stored settings of the media gateways.
CREATE TABLE mediagateways (
    gatewayid             serial PRIMARY KEY,
    serviceid             varchar(100) NOT NULL UNIQUE,
    maxtranscodingstreams integer,
    maxpassthroughstreams integer,
    maxsystemcpuusage     integer,
    maxnetworkinterfaceusage integer,
    isactive              boolean NOT NULL DEFAULT true
);

-- MotionDetectionDM: each camera's motion detection settings and mask under a schedule.
CREATE TABLE motiondetections (
    motionid             serial PRIMARY KEY,
    camid                integer NOT NULL,
    scheduleid           integer NOT NULL,
    settime              timestamp NOT NULL,
    blocksize            integer NOT NULL,
    sensitivity          integer NOT NULL,
    consecframes         integer NOT NULL,
    contiguousblocks     integer NOT NULL,
    samplerate           integer NOT NULL,
    mintimebetweenevents integer NOT NULL,
    coverage             integer NOT NULL,
    lowerthreshold       integer NOT NULL,
    provider             varchar(100),
    vectorlength         integer NOT NULL,
    customparameters     text,
    regiontype           integer,
    regioncount          integer,
    imagemask            bytea,
    UNIQUE (camid, scheduleid)
);

-- == The control center's data managers (DevicesDM, MapsDM) ==
-- A procedure whose caller checks what it changed returns the number of rows changed.

-- The recorders are the computers that record: their ESM (archive server) and failover.
ALTER TABLE recorders
    ADD COLUMN serverid        integer,
    ADD COLUMN oosflag         boolean,
    ADD COLUMN failovergroupid integer,
    ADD COLUMN allowfailover   boolean NOT NULL DEFAULT false;

CREATE TABLE archivers (
    compid      integer PRIMARY KEY,
    compname    varchar(100) NOT NULL,
    ipaddress   varchar(64)
);

CREATE TABLE recorderstorage (
    compid      integer NOT NULL,
    diskpath    varchar(255) NOT NULL,
    capacitymb  bigint NOT NULL,
    freemb      bigint NOT NULL,
    PRIMARY KEY (compid, diskpath)
);

CREATE TABLE recordersettings (
    compid       integer NOT NULL,
    settingname  varchar(100) NOT NULL,
    settingvalue varchar(255),
    PRIMARY KEY (compid, settingname)
);

CREATE TABLE globalsettings (
    settingname  varchar(100) PRIMARY KEY,
    settingvalue varchar(255)
);

-- The cameras' recorders.
CREATE TABLE camerarecorders (
    camid       integer NOT NULL,
    camname     varchar(100),
    camguid     uuid,
    recid       integer NOT NULL,
    PRIMARY KEY (camid, recid)
);

-- The equipment (devices) groups; the top group has no parent.
CREATE TABLE equipmentgroups (
    groupid     serial PRIMARY KEY,
    parentid    integer REFERENCES equipmentgroups (groupid) ON DELETE CASCADE,
    groupname   varchar(100) NOT NULL
);
INSERT INTO equipmentgroups (groupname) VALUES ('Equipment');

CREATE TABLE devices (
    deviceguid        uuid PRIMARY KEY,
    discoveryuniqueid varchar(100),
    name              varchar(100) NOT NULL,
    ipaddress         varchar(64)
);

-- The site itself and the sites it knows.
CREATE TABLE sites2 (
    site_guid        uuid PRIMARY KEY,
    site_name        varchar(100) NOT NULL,
    remotingaddress  varchar(255),
    is_main          boolean NOT NULL DEFAULT false
);

CREATE TABLE maps (
    imgid       serial PRIMARY KEY,
    imgname     varchar(100) NOT NULL,
    building    varchar(100),
    toplevel    boolean NOT NULL DEFAULT false
);

CREATE FUNCTION proc_GetAllRecorders()
    RETURNS TABLE ("ComputerId" integer, "ComputerName" varchar, "IPAddress" varchar, "ServerId" integer, "OosFlag" boolean)
    AS 'SELECT recid, recname, ipaddress, serverid, oosflag FROM recorders ORDER BY recid' LANGUAGE sql;

CREATE FUNCTION proc_DeleteRecorder(compid integer) RETURNS integer AS $$
    WITH deleted AS (DELETE FROM recorders WHERE recid = $1 RETURNING 1) SELECT count(*)::integer FROM deleted
$$ LANGUAGE sql;

CREATE FUNCTION proc_SetRecorderServer(compid integer, serverid integer) RETURNS integer AS $$
    WITH changed AS (UPDATE recorders SET serverid = $2 WHERE recid = $1 RETURNING 1) SELECT count(*)::integer FROM changed
$$ LANGUAGE sql;

CREATE FUNCTION proc_GetRecorderFailOverGroupId(compid integer) RETURNS integer
    AS 'SELECT failovergroupid FROM recorders WHERE recid = $1' LANGUAGE sql;

CREATE FUNCTION proc_RecorderAllowsFailOver(compid integer) RETURNS boolean
    AS 'SELECT allowfailover FROM recorders WHERE recid = $1' LANGUAGE sql;

CREATE FUNCTION proc_RecorderCameraCount(compid integer) RETURNS integer
    AS 'SELECT count(*)::integer FROM camerarecorders WHERE recid = $1' LANGUAGE sql;

CREATE FUNCTION proc_GetCamerasForRecorder(compid integer) RETURNS TABLE (camid integer, camname varchar, camguid uuid)
    AS 'SELECT camid, camname, camguid FROM camerarecorders WHERE recid = $1 ORDER BY camid' LANGUAGE sql;

CREATE FUNCTION proc_GetCameraToRecorderAssociations() RETURNS TABLE (camid integer, recid integer)
    AS 'SELECT camid, recid FROM camerarecorders ORDER BY camid, recid' LANGUAGE sql;

CREATE FUNCTION proc_GetRecorderStorage(compid integer)
    RETURNS TABLE ("ComputerId" integer, "DiskPath" varchar, "CapacityMB" bigint, "FreeMB" bigint)
    AS 'SELECT compid, diskpath, capacitymb, freemb FROM recorderstorage WHERE compid = $1 ORDER BY diskpath' LANGUAGE sql;

CREATE FUNCTION proc_GetRecorderSettings(compid integer)
    RETURNS TABLE ("ComputerId" integer, "SettingName" varchar, "SettingValue" varchar)
    AS 'SELECT compid, settingname, settingvalue FROM recordersettings WHERE compid = $1' LANGUAGE sql;

CREATE FUNCTION proc_GetGlobalSettings() RETURNS TABLE ("SettingName" varchar, "SettingValue" varchar)
    AS 'SELECT settingname, settingvalue FROM globalsettings' LANGUAGE sql;

-- The Global Settings workspace's settings (PTZ, recording, recorders, alarms) and their values at
-- installation.
CREATE FUNCTION proc_SetGlobalSetting(settingname varchar, settingvalue varchar) RETURNS integer AS $$
    INSERT INTO globalsettings (settingname, settingvalue) VALUES ($1, $2)
        ON CONFLICT (settingname) DO UPDATE SET settingvalue = EXCLUDED.settingvalue;
    SELECT 1
$$ LANGUAGE sql;
INSERT INTO globalsettings (settingname, settingvalue) VALUES
    ('PTZLeaseTime', '120'), ('SystemPTZPriority', '10'), ('ManualRecordingTimeout', '60'),
    ('RecordersThroughput', '819200'), ('AlarmNotificationsFlag', 'False');

CREATE FUNCTION proc_GetEquipmentGroups() RETURNS TABLE ("GroupId" integer, "ParentId" integer, "GroupName" varchar)
    AS 'SELECT groupid, parentid, groupname FROM equipmentgroups ORDER BY groupid' LANGUAGE sql;

CREATE FUNCTION proc_AddEquipmentGroup(parentid bigint, groupname varchar) RETURNS integer AS $$
    INSERT INTO equipmentgroups (parentid, groupname) VALUES ($1, $2) RETURNING groupid
$$ LANGUAGE sql;

CREATE FUNCTION proc_MoveEquipmentGroup(groupid bigint, currentparentid bigint, newparentid bigint) RETURNS integer AS $$
    WITH moved AS (UPDATE equipmentgroups SET parentid = $3 WHERE groupid = $1 AND parentid = $2 RETURNING 1)
    SELECT count(*)::integer FROM moved
$$ LANGUAGE sql;

CREATE FUNCTION proc_DeleteEquipmentGroup(groupid bigint) RETURNS integer AS $$
    WITH deleted AS (DELETE FROM equipmentgroups WHERE groupid = $1 RETURNING 1) SELECT count(*)::integer FROM deleted
$$ LANGUAGE sql;

CREATE FUNCTION proc_RenameEquipmentGroup(groupid bigint, groupname varchar) RETURNS integer AS $$
    WITH renamed AS (UPDATE equipmentgroups SET groupname = $2 WHERE groupid = $1 RETURNING 1) SELECT count(*)::integer FROM renamed
$$ LANGUAGE sql;

CREATE FUNCTION proc_GetDevices()
    RETURNS TABLE ("DeviceGUID" uuid, "DiscoveryUniqueId" varchar, "Name" varchar, "IPAddress" varchar)
    AS 'SELECT deviceguid, discoveryuniqueid, name, ipaddress FROM devices ORDER BY name' LANGUAGE sql;

CREATE FUNCTION proc_GetDeviceIPAddress(deviceguid varchar) RETURNS varchar
    AS 'SELECT ipaddress FROM devices WHERE deviceguid = $1::uuid' LANGUAGE sql;

CREATE FUNCTION proc_GetComputerById(compid integer)
    RETURNS TABLE (compid integer, compname varchar, compdesc varchar, ipaddr varchar)
    AS 'SELECT recid, recname, recdesc, ipaddress FROM recorders WHERE recid = $1' LANGUAGE sql;

CREATE FUNCTION proc_UpdateComputer(compid integer, compname varchar, compdesc varchar, ipaddr varchar) RETURNS integer AS $$
    WITH changed AS (UPDATE recorders SET recname = $2, recdesc = $3, ipaddress = $4 WHERE recid = $1 RETURNING 1)
    SELECT count(*)::integer FROM changed
$$ LANGUAGE sql;

CREATE FUNCTION proc_GetMainSite()
    RETURNS TABLE (site_guid uuid, site_name varchar, "RemotingAddress" varchar, is_main boolean)
    AS 'SELECT site_guid, site_name, remotingaddress, is_main FROM sites2 WHERE is_main' LANGUAGE sql;

CREATE FUNCTION proc_GetArchiverList()
    RETURNS TABLE ("ComputerId" integer, "ComputerName" varchar, "IPAddress" varchar)
    AS 'SELECT compid, compname, ipaddress FROM archivers ORDER BY compname' LANGUAGE sql;

CREATE FUNCTION proc_GetMapsByBuilding()
    RETURNS TABLE ("pkcIMGID" integer, "sIMGNAME" varchar, "bTOPLEVEL" boolean)
    AS 'SELECT imgid, imgname, toplevel FROM maps ORDER BY building, imgname' LANGUAGE sql;

-- == The control center's data managers (EsmDM) ==
CREATE TABLE esms (
    serverid      integer PRIMARY KEY,
    generateevent boolean
);

CREATE TABLE esmcoverages (
    serverid    integer NOT NULL,
    coverageid  integer NOT NULL,
    PRIMARY KEY (serverid, coverageid)
);

-- (Bookmarks and DatabaseGrooming read bookmarksretentionperiod too.)
CREATE TABLE esmglobalsettings (
    retentiondays            integer NOT NULL,
    generateevent            boolean NOT NULL,
    bookmarksretentionperiod integer
);
INSERT INTO esmglobalsettings (retentiondays, generateevent, bookmarksretentionperiod) VALUES (30, false, 15);

CREATE TABLE videomedia (
    mediaid     serial PRIMARY KEY,
    siteguid    uuid NOT NULL,
    location    varchar(255),
    storagetype integer NOT NULL
);

CREATE FUNCTION proc_GetEsmList() RETURNS TABLE ("ServerId" integer, "GenerateEventOnInsufficientEsmRetention" boolean)
    AS 'SELECT serverid, generateevent FROM esms ORDER BY serverid' LANGUAGE sql;

CREATE FUNCTION proc_GetEsm(serverid integer) RETURNS TABLE ("ServerId" integer, "GenerateEventOnInsufficientEsmRetention" boolean)
    AS 'SELECT serverid, generateevent FROM esms WHERE serverid = $1' LANGUAGE sql;

CREATE FUNCTION proc_SetEsm(serverid integer, generateevent boolean) RETURNS void AS $$
    INSERT INTO esms (serverid, generateevent) VALUES ($1, $2)
    ON CONFLICT (serverid) DO UPDATE SET generateevent = EXCLUDED.generateevent
$$ LANGUAGE sql;

CREATE FUNCTION proc_GetEsmCoverageList(serverid integer) RETURNS TABLE ("ServerId" integer, "CoverageId" integer)
    AS 'SELECT serverid, coverageid FROM esmcoverages WHERE serverid = $1 ORDER BY coverageid' LANGUAGE sql;

CREATE FUNCTION proc_SetEsmCoverage(serverid integer, coverageid integer) RETURNS void
    AS 'INSERT INTO esmcoverages (serverid, coverageid) VALUES ($1, $2) ON CONFLICT DO NOTHING' LANGUAGE sql;

CREATE FUNCTION proc_DeleteEsmCoverage(serverid integer, coverageid integer) RETURNS void
    AS 'DELETE FROM esmcoverages WHERE serverid = $1 AND coverageid = $2' LANGUAGE sql;

CREATE FUNCTION proc_GetEsmGlobalSettings() RETURNS TABLE ("RetentionDays" integer, "GenerateEventOnInsufficientEsmRetention" boolean)
    AS 'SELECT retentiondays, generateevent FROM esmglobalsettings' LANGUAGE sql;

CREATE FUNCTION proc_GetAllVideoMedia() RETURNS TABLE ("MediaId" integer, "SiteGUID" uuid, "Location" varchar, "StorageType" integer)
    AS 'SELECT mediaid, siteguid, location, storagetype FROM videomedia ORDER BY mediaid' LANGUAGE sql;

-- == The control center's data managers (SchedulesDM): the schedules (coverages), their time
-- ranges (scheddetails, schedgroups above) and what uses them ==
CREATE TABLE scheddescs (
    schedid     serial PRIMARY KEY,
    scheddesc   varchar(100) NOT NULL,
    isbuiltin   boolean NOT NULL DEFAULT false
);

ALTER TABLE scheddetails
    ADD COLUMN detaildesc  varchar(100),
    ADD COLUMN isexception boolean NOT NULL DEFAULT false;
CREATE SEQUENCE scheddetails_detailid_seq START 1000 OWNED BY scheddetails.detailid;
ALTER TABLE scheddetails ALTER COLUMN detailid SET DEFAULT nextval('scheddetails_detailid_seq');

CREATE TABLE scheduleusage (
    schedid     integer NOT NULL,
    objecttype  integer NOT NULL,
    objectid    integer NOT NULL
);

CREATE TABLE coverageserviceprofiles (
    schedid     integer NOT NULL,
    uniqueid    varchar(100) NOT NULL,
    servicename varchar(100)
);

CREATE TABLE cameratamperingsettings (
    defaultscheduleidfornewdevices integer NOT NULL,
    defaultstatefornewdevices      boolean NOT NULL DEFAULT false
);

-- The built-in coverage (every day, all day) and the camera tampering settings of new cameras under it.
INSERT INTO scheddescs (scheddesc, isbuiltin) VALUES ('Always', true);
INSERT INTO scheddetails (detailid, detaildesc, begtime, endtime, sunflg, monflg, tueflg, wedflg, thuflg, friflg, satflg)
    VALUES (1, 'All day', '2000-01-01 00:00:00', '2000-01-01 23:59:59', true, true, true, true, true, true, true);
INSERT INTO schedgroups (schedid, detailid) VALUES (1, 1);
INSERT INTO cameratamperingsettings (defaultscheduleidfornewdevices, defaultstatefornewdevices) VALUES (1, true);

-- Filter: 0 every schedule, 1 those something uses, 2 those nothing uses.
CREATE FUNCTION proc_GetScheduleDescriptions(filter integer) RETURNS TABLE (schedid integer, scheddesc varchar, isbuiltin boolean) AS $$
    SELECT d.schedid, d.scheddesc, d.isbuiltin FROM scheddescs d
    WHERE $1 = 0 OR ($1 = 1) = (EXISTS (SELECT 1 FROM scheduleusage u WHERE u.schedid = d.schedid)
                               OR EXISTS (SELECT 1 FROM esmcoverages c WHERE c.coverageid = d.schedid))
    ORDER BY d.scheddesc
$$ LANGUAGE sql;

CREATE FUNCTION proc_GetScheduleDetails() RETURNS TABLE (detailid integer, starttime timestamp, endtime timestamp,
        sunday boolean, monday boolean, tuesday boolean, wednesday boolean, thursday boolean, friday boolean, saturday boolean)
    AS 'SELECT detailid, begtime, endtime, sunflg, monflg, tueflg, wedflg, thuflg, friflg, satflg FROM scheddetails ORDER BY detailid' LANGUAGE sql;

CREATE FUNCTION proc_GetScheduleGroups() RETURNS TABLE (schedid integer, detailid integer)
    AS 'SELECT schedid, detailid FROM schedgroups ORDER BY schedid, detailid' LANGUAGE sql;

CREATE FUNCTION proc_GetScheduleById(schedid integer) RETURNS TABLE (schedid integer, scheddesc varchar)
    AS 'SELECT schedid, scheddesc FROM scheddescs WHERE schedid = $1' LANGUAGE sql;

CREATE FUNCTION proc_GetScheduleDetailsById(schedid integer) RETURNS TABLE (schedid integer, detailid integer, begtime timestamp, endtime timestamp,
        sunflg boolean, monflg boolean, tueflg boolean, wedflg boolean, thuflg boolean, friflg boolean, satflg boolean) AS $$
    SELECT g.schedid, d.detailid, d.begtime, d.endtime, d.sunflg, d.monflg, d.tueflg, d.wedflg, d.thuflg, d.friflg, d.satflg
    FROM schedgroups g JOIN scheddetails d ON d.detailid = g.detailid WHERE g.schedid = $1 ORDER BY d.begtime
$$ LANGUAGE sql;

CREATE FUNCTION proc_GetScheduleUsage(schedid integer) RETURNS TABLE ("ObjectType" integer, "ObjectId" integer)
    AS 'SELECT objecttype, objectid FROM scheduleusage WHERE schedid = $1 ORDER BY objecttype, objectid' LANGUAGE sql;

CREATE FUNCTION proc_GetServiceProfilesBySchedule(schedid integer) RETURNS TABLE ("UniqueId" varchar, "ServiceName" varchar)
    AS 'SELECT uniqueid, servicename FROM coverageserviceprofiles WHERE schedid = $1' LANGUAGE sql;

CREATE FUNCTION proc_IsBuiltinSchedule(schedid integer) RETURNS boolean
    AS 'SELECT COALESCE((SELECT isbuiltin FROM scheddescs WHERE schedid = $1), false)' LANGUAGE sql;

CREATE FUNCTION proc_AddSchedule(scheddesc varchar) RETURNS integer
    AS 'INSERT INTO scheddescs (scheddesc) VALUES ($1) RETURNING schedid' LANGUAGE sql;

CREATE FUNCTION proc_UpdateScheduleDescription(schedid integer, scheddesc varchar) RETURNS integer AS $$
    WITH changed AS (UPDATE scheddescs SET scheddesc = $2 WHERE schedid = $1 RETURNING 1) SELECT count(*)::integer FROM changed
$$ LANGUAGE sql;

CREATE FUNCTION proc_DeleteSchedule(schedid integer) RETURNS integer AS $$
    WITH ranges AS (DELETE FROM schedgroups WHERE schedid = $1 RETURNING detailid),
         deleted AS (DELETE FROM scheddescs WHERE schedid = $1 RETURNING 1)
    SELECT count(*)::integer FROM deleted
$$ LANGUAGE sql;

CREATE FUNCTION proc_AddScheduleDetail(detaildesc varchar, starttime timestamp, endtime timestamp, sunday boolean, monday boolean,
        tuesday boolean, wednesday boolean, thursday boolean, friday boolean, saturday boolean, isexception boolean) RETURNS integer AS $$
    INSERT INTO scheddetails (detaildesc, begtime, endtime, sunflg, monflg, tueflg, wedflg, thuflg, friflg, satflg, isexception)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11) RETURNING detailid
$$ LANGUAGE sql;

CREATE FUNCTION proc_DeleteScheduleDetail(detailid integer) RETURNS integer AS $$
    WITH links AS (DELETE FROM schedgroups WHERE detailid = $1 RETURNING 1),
         deleted AS (DELETE FROM scheddetails WHERE detailid = $1 RETURNING 1)
    SELECT count(*)::integer FROM deleted
$$ LANGUAGE sql;

CREATE FUNCTION proc_AddDetailToSchedule(schedid integer, detailid integer) RETURNS integer AS $$
    WITH added AS (INSERT INTO schedgroups (schedid, detailid) VALUES ($1, $2) ON CONFLICT DO NOTHING RETURNING 1)
    SELECT count(*)::integer FROM added
$$ LANGUAGE sql;

CREATE FUNCTION proc_RemoveDetailFromSchedule(schedid integer, detailid integer) RETURNS integer AS $$
    WITH removed AS (DELETE FROM schedgroups WHERE schedid = $1 AND detailid = $2 RETURNING 1) SELECT count(*)::integer FROM removed
$$ LANGUAGE sql;

CREATE FUNCTION proc_GetCameraTamperingSettings() RETURNS TABLE ("DefaultScheduleIdForNewDevices" integer)
    AS 'SELECT defaultscheduleidfornewdevices FROM cameratamperingsettings' LANGUAGE sql;

-- == The control center's data managers (ToursDM): the tours (camera sequences) and salvos ==
CREATE TABLE tours (
    tourid           serial PRIMARY KEY,
    tourname         varchar(100),
    defaultdwelltime integer,
    ispublic         boolean NOT NULL DEFAULT true
);

CREATE TABLE toursteps (
    tourid            integer NOT NULL,
    sequenceorder     integer NOT NULL,
    cameraid          integer,
    linkedtourid      integer,
    dwelltime         integer NOT NULL,
    presetnumber      integer,
    presetname        varchar(100),
    digitalpresetid   integer,
    digitalpresetname varchar(100),
    PRIMARY KEY (tourid, sequenceorder)
);

CREATE TABLE salvos (
    id          serial PRIMARY KEY,
    salvoname   varchar(100) NOT NULL
);

CREATE TABLE salvoitems (
    salvoid     integer NOT NULL,
    monitorid   integer,
    tourid      integer NOT NULL
);

CREATE FUNCTION proc_GetPublicSequenceList() RETURNS TABLE ("Tourid" integer, "TourName" varchar, "DefaultDwellTime" integer)
    AS 'SELECT tourid, tourname, defaultdwelltime FROM tours WHERE ispublic ORDER BY tourname' LANGUAGE sql;

CREATE FUNCTION proc_GetComplexSequence(tourid integer) RETURNS TABLE ("TourId" integer, "SequenceOrder" integer, "CameraId" integer,
        "LinkedTourId" integer, "DwellTime" integer, "PresetNumber" integer, "PresetName" varchar, "DigitalPresetId" integer, "DigitalPresetName" varchar)
    AS 'SELECT tourid, sequenceorder, cameraid, linkedtourid, dwelltime, presetnumber, presetname, digitalpresetid, digitalpresetname
        FROM toursteps WHERE tourid = $1 ORDER BY sequenceorder' LANGUAGE sql;

CREATE FUNCTION proc_RemoveSequence(tourid integer) RETURNS integer AS $$
    WITH steps AS (DELETE FROM toursteps WHERE tourid = $1 RETURNING 1),
         deleted AS (DELETE FROM tours WHERE tourid = $1 RETURNING 1)
    SELECT count(*)::integer FROM deleted
$$ LANGUAGE sql;

CREATE FUNCTION proc_DeleteCamerasFromTour(tourid integer) RETURNS void
    AS 'DELETE FROM toursteps WHERE tourid = $1' LANGUAGE sql;

CREATE FUNCTION proc_GetSalvos() RETURNS TABLE ("Id" integer, "SalvoName" varchar)
    AS 'SELECT id, salvoname FROM salvos ORDER BY salvoname' LANGUAGE sql;

CREATE FUNCTION proc_GetSalvoItems(salvoid integer) RETURNS TABLE ("SalvoId" integer, "MonitorId" integer, "TourId" integer)
    AS 'SELECT salvoid, monitorid, tourid FROM salvoitems WHERE salvoid = $1' LANGUAGE sql;

CREATE FUNCTION proc_DeleteSalvo(salvoid integer) RETURNS integer AS $$
    WITH items AS (DELETE FROM salvoitems WHERE salvoid = $1 RETURNING 1),
         deleted AS (DELETE FROM salvos WHERE id = $1 RETURNING 1)
    SELECT count(*)::integer FROM deleted
$$ LANGUAGE sql;

CREATE FUNCTION proc_DeleteSalvoItems(salvoid integer) RETURNS void
    AS 'DELETE FROM salvoitems WHERE salvoid = $1' LANGUAGE sql;
