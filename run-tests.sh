#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under Mono, inside Xvfb for the windows.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Syravex.sln -nologo -v q -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# Mono's shared generic code on arm64 can crash inside System.ServiceModel's listener loop (a
# generic delegate BeginInvoke); without generic sharing it does not.
export MONO_ENV_OPTIONS="${MONO_ENV_OPTIONS:--O=-gshared}"
# The site database (PostgreSQL) for the data access tests, on port $SYRAVEX_PG_PORT (default
# 5432); a server started for the run is stopped when it ends.
source tests/Syravex.Tests/039_DataAccess/postgres.sh
trap syravex_pg_stop EXIT
syravex_pg_start || echo "The site database could not be prepared; its tests will fail." >&2
set +e
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/Syravex.Tests/bin/Debug/net48/Syravex.Tests.dll -noshadow "$@" 2>&1 | tee /tmp/syravex-tests.log
status=${PIPESTATUS[0]}
set -e
summary=$(grep -E "Total: [0-9]+" /tmp/syravex-tests.log | tail -1)
if [ -n "$summary" ]; then
  total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary"); errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
  failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary"); skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
  echo "xunit: $((total - failed - errors - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
else
  echo "The test run ended without a summary."
  [ "$status" -ne 0 ] || status=1
fi
exit "$status"
