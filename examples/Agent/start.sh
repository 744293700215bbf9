#!/bin/bash
# Runs the example agent (the services' host) on its vvs.config: it starts 010's WsService with
# its seven web service hosts on 127.0.0.1 (WsService.config) and the grooming service, and stops
# them on Enter. The services read the site's database (PostgreSQL on 127.0.0.1:$SYRAVEX_PG_PORT,
# started for the run when none answers, as for the tests). 042's Active Directory service reads
# the directory through the ADBridge stand-in (stubs/ADBridge), started beside the agent for the
# run. Run from anywhere.
set -e
cd "$(dirname "$0")/../.."
dotnet build examples/Agent/Agent.csproj -v q -nologo
dotnet build stubs/ADBridge/ADBridgeService.csproj -v q -nologo
source tests/Syravex.Tests/DataAccess/postgres.sh
adbridge_pid=""
trap '[ -z "$adbridge_pid" ] || kill "$adbridge_pid"; syravex_pg_stop' EXIT
syravex_pg_start
mono stubs/ADBridge/bin/Debug/net48/ADBridgeService.exe < /dev/null &
adbridge_pid=$!
sleep 2
# Without generic sharing: Mono on arm64 can crash in its WCF listener loop otherwise.
export MONO_ENV_OPTIONS="${MONO_ENV_OPTIONS:--O=-gshared}"
cd examples/Agent/bin/Debug/net48 && MONO_IOMAP=all mono Agent.exe "$@"
