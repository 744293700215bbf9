#!/bin/bash
# Starts the site-server stand-in (stubs/SiteServer, net.tcp://127.0.0.1:8741/) and the client
# shell, which logs in to it; the stand-in stops when the client ends. The stand-in's cameras and
# camera groups come from the site's database (PostgreSQL on 127.0.0.1:$SYRAVEX_PG_PORT, started
# for the run when none answers, as for the tests). A stand-in already answering is used as it is
# and left running, so the client can be restarted over the same data. Run from anywhere, on a
# display (or under Xvfb: xvfb-run -a bash Syravex.Video.Shell/start.sh).
set -e
cd "$(dirname "$0")/.."
dotnet build stubs/SiteServer/SiteServer.csproj -v q -nologo
dotnet build Syravex.Video.Shell/Syravex.Video.Shell.csproj -v q -nologo
export MONO_IOMAP=all
# The client keeps its files (workspaces, layouts) in %ALLUSERSPROFILE%\Review, as on Windows.
export ALLUSERSPROFILE="${ALLUSERSPROFILE:-$HOME/.syravex}"
# Without generic sharing: Mono on arm64 can crash in its WCF listener loop otherwise.
export MONO_ENV_OPTIONS="${MONO_ENV_OPTIONS:--O=-gshared}"
# The site database setting (DBConnect, in Mono's registry files), as the control center's start.sh keeps it.
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$HOME/.syravex/registry}"
answers() { (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null; }
if ! answers 8741; then
    source tests/Syravex.Tests/DataAccess/postgres.sh
    trap syravex_pg_stop EXIT
    syravex_pg_start
    (cd stubs/SiteServer/bin/Debug/net48 && exec mono SiteServer.exe < /dev/null) &
    server=$!
    trap 'kill $server 2>/dev/null; syravex_pg_stop' EXIT
    for i in $(seq 1 100); do
        answers 8741 && break
        sleep 0.2
    done
fi
cd Syravex.Video.Shell/bin/Debug/net48 && mono Syravex.Video.Shell.exe
