#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under Mono, inside Xvfb for the windows.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Syravex.sln -nologo -v q -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
run() {
  MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/Syravex.Tests/bin/Debug/net48/Syravex.Tests.dll -noshadow "$@" 2>&1 | tee /tmp/syravex-tests.log
  return "${PIPESTATUS[0]}"
}
set +e
run "$@"; status=$?
# Mono on arm64 can die of SIGSEGV inside its own WCF listener loop (a delegate BeginInvoke in
# System.ServiceModel); a run killed by a signal, not by a failed test, is run once more.
if [ "$status" -ge 128 ] && grep -q "Native Crash Reporting" /tmp/syravex-tests.log; then
  echo "The test run was killed by a Mono runtime crash (status $status); running it once more."
  run "$@"; status=$?
fi
set -e
summary=$(grep -E "Total: [0-9]+" /tmp/syravex-tests.log | tail -1)
if [ -n "$summary" ]; then
  total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary"); errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
  failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary"); skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
  echo "xunit: $((total - failed - errors - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
fi
exit "$status"
