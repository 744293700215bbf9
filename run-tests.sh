#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under Mono, inside Xvfb for the windows.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Syravex.sln -nologo -v q -clp:ErrorsOnly
# The test project copies the runner beside the tests; it runs them in its own domain (no unload).
bin=tests/Syravex.Tests/bin/Debug/net48
# Mono's shared generic code on arm64 can crash inside System.ServiceModel's listener loop (a
# generic delegate BeginInvoke); without generic sharing it does not.
export MONO_ENV_OPTIONS="${MONO_ENV_OPTIONS:--O=-gshared}"
log=$(mktemp /tmp/syravex-tests.XXXXXX.log)
# The site database (PostgreSQL) for the data access tests, on port $SYRAVEX_PG_PORT (default
# 5432); a server started for the run is stopped when it ends.
source tests/Syravex.Tests/DataAccess/postgres.sh
trap syravex_pg_stop EXIT
syravex_pg_start || echo "The site database could not be prepared; its tests will fail." >&2
set +e
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" mono "$bin/xunit.console.exe" "$bin/Syravex.Tests.dll" -noshadow -noappdomain "$@" 2>&1 | tee "$log"
status=${PIPESTATUS[0]}
set -e
summary=$(grep -E "Total: [0-9]+" "$log" | tail -1 || true)
if [ -n "$summary" ]; then
  total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary"); errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
  failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary"); skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
  echo "xunit: $((total - failed - errors - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
else
  echo "The test run ended without a summary."
  [ "$status" -ne 0 ] || status=1
fi

# --- MSTest: the first commit's own MSTest parts. Each builds into an exe that holds MSTest's own
# runner (Microsoft.Testing.Platform, from NuGet), which runs under Mono. They run in a network
# namespace of their own: 029's ping tests send to fixed addresses that must not leave this
# machine, and need two local non-loopback addresses (given to lo there). A test that needs
# TypeMock's profiler is reported by the stand-in as not run (skipped), with the reason.
mstest_parts=(
  Syravex.VideoSolutions.General.IntegrationTests/bin/Debug/net48/Syravex.VideoSolutions.General.IntegrationTests.exe
  Syravex.VideoSolutions.Media.Services.UnitTests/bin/Debug/net48/Syravex.VideoSolutions.Media.Services.UnitTests.exe
  Syravex.Vms.DeviceManagement.AutoDiscovery.UnitTests/bin/Debug/net48/Syravex.Vms.DeviceManagement.AutoDiscovery.UnitTests.exe
  Syravex.Vms.Streaming.Management.UT/bin/Debug/net48/Syravex.Vms.Streaming.Management.UT.exe
)
# Left out: ProcessExitWatcherIntegrationTest (2 tests) starts notepad.exe and waits for
# Process.WaitForInputIdle, which Mono does not implement (always false).
mstest_filter="FullyQualifiedName!~ProcessExitWatcherIntegrationTest"
export TESTINGPLATFORM_TELEMETRY_OPTOUT=1 DOTNET_CLI_TELEMETRY_OPTOUT=1
mstest_passed=0; mstest_failed=0; mstest_skipped=0; mstest_status=0
mlog=$(mktemp /tmp/syravex-mstest.XXXXXX.log)
count() { local n; n=$(grep -E "^  $1: [0-9]+" "$mlog" | tail -1 | sed -E 's/.*: ([0-9]+).*/\1/'); echo "${n:-0}"; }
for exe in "${mstest_parts[@]}"; do
  set +e
  if unshare -n true 2>/dev/null; then
    unshare -n bash -c 'ip link set lo up && ip addr add 198.51.100.1/32 dev lo && ip addr add 198.51.100.2/32 dev lo && exec mono "$0" --filter "$1"' \
      "$exe" "$mstest_filter" 2>&1 | tee "$mlog"
  else
    # No namespace can be made here: the two sends to fixed outside addresses are left out.
    mono "$exe" --filter "$mstest_filter&FullyQualifiedName!~TestSend_ValidIpNoReplier&FullyQualifiedName!~TestSend_UnreachableIp" 2>&1 | tee "$mlog"
  fi
  part_status=${PIPESTATUS[0]}
  set -e
  if grep -qE "^  total: [0-9]+" "$mlog"; then
    mstest_passed=$((mstest_passed + $(count succeeded))); mstest_failed=$((mstest_failed + $(count failed)))
    mstest_skipped=$((mstest_skipped + $(count skipped)))
  else
    echo "$exe ended without a summary."; mstest_failed=$((mstest_failed + 1))
  fi
  # Exit code 8: every test that ran was skipped; 2: a test failed.
  [ "$part_status" -eq 0 ] || [ "$part_status" -eq 8 ] || mstest_status=1
done
echo "mstest: $mstest_passed passed, $mstest_failed failed, $mstest_skipped skipped"
[ "$mstest_status" -eq 0 ] || [ "$status" -ne 0 ] || status=$mstest_status
xunit_passed=$(( ${total:-0} - ${failed:-0} - ${errors:-0} - ${skipped:-0} ))
# The failed tests and their first lines again, last, where a short tail of this output shows them.
grep -A 4 -E "\[FAIL\]" "$log" || true
echo "all: $((xunit_passed + mstest_passed)) passed, $(( ${failed:-0} + ${errors:-0} + mstest_failed )) failed, $(( ${skipped:-0} + mstest_skipped )) skipped"
exit "$status"
