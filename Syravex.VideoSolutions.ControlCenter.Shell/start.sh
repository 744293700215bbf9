#!/bin/bash
# Starts the site-server stand-in (stubs/SiteServer: its client SDK services on
# net.tcp://127.0.0.1:8741/, its directory and business logic service by remoting on
# tcp://127.0.0.1:8747/) and the control center, which logs in to it. The control center's data
# path is the stand-in and the site's database (PostgreSQL on 127.0.0.1:$SYRAVEX_PG_PORT, started
# for the run when none answers, as for the tests). A stand-in already answering is used as it is
# and left running, so the control center can be restarted over the same data. Run from anywhere,
# on a display (or under Xvfb: xvfb-run -a bash Syravex.VideoSolutions.ControlCenter.Shell/start.sh).
set -e
cd "$(dirname "$0")/.."
dotnet build stubs/SiteServer/SiteServer.csproj -v q -nologo
dotnet build Syravex.VideoSolutions.ControlCenter.Shell/Syravex.VideoSolutions.ControlCenter.Shell.csproj -v q -nologo
export MONO_IOMAP=all
# Without generic sharing: Mono on arm64 can crash in its WCF listener loop otherwise.
export MONO_ENV_OPTIONS="${MONO_ENV_OPTIONS:--O=-gshared}"
# The site database setting (DBConnect, in Mono's registry files) stays in ~/.syravex/registry, so a
# control center restarted over a running stand-in reads the same database.
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$HOME/.syravex/registry}"
answers() { (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null; }
server=""
if ! answers 8741; then
    source tests/Syravex.Tests/DataAccess/postgres.sh
    syravex_pg_start
    (cd stubs/SiteServer/bin/Debug/net48 && exec mono SiteServer.exe < /dev/null) &
    server=$!
    trap 'kill $server 2>/dev/null; syravex_pg_stop' EXIT
    for i in $(seq 1 150); do
        answers 8741 && answers 8747 && break
        sleep 0.2
    done
fi
cd Syravex.VideoSolutions.ControlCenter.Shell/bin/Debug/net48 && mono Syravex.VideoSolutions.ControlCenter.Shell.exe
