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
set +e
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" mono "$bin/xunit.console.exe" "$bin/Syravex.Tests.dll" -noshadow -noappdomain "$@" 2>&1 | tee "$log"
status=${PIPESTATUS[0]}
set -e
summary=$(grep -E "Total: [0-9]+" "$log" | tail -1)
if [ -n "$summary" ]; then
  total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary"); errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
  failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary"); skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
  echo "xunit: $((total - failed - errors - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
else
  echo "The test run ended without a summary."
  [ "$status" -ne 0 ] || status=1
fi
exit "$status"
