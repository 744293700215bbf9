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
