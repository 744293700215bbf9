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

-- == Server parts (issue 20): 048's managers, 074's business layer, the stand-in site server ==
-- ACLManagerFactory, UsersDM, Bookmarks (the users and whether they administer the site).
CREATE TABLE users (
    userid          integer PRIMARY KEY,
    login           varchar(100) NOT NULL,
    isadministrator boolean NOT NULL DEFAULT false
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

-- Sequence: the tours.
CREATE TABLE tours (
    tourid      integer PRIMARY KEY,
    tourname    varchar(100) NOT NULL,
    ispublic    boolean NOT NULL DEFAULT true
);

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
CREATE TABLE esmglobalsettings (
    bookmarksretentionperiod integer
);
INSERT INTO esmglobalsettings (bookmarksretentionperiod) VALUES (15);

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
