#!/usr/bin/env bash
# Builds every part, stand-in and example (FieldDevices.slnx), then runs every test under mono.
# Prints the closing line "N passed, N failed"; exits non-zero on a build failure or a failed test.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build FieldDevices.slnx -nologo -v q -clp:ErrorsOnly
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
export MONO_IOMAP=all
run=(mono "$runner" bin/Tests.dll -noshadow -parallel none)
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a "${run[@]}")
set +e
"${run[@]}" 2>&1 | tee /tmp/xunit-$$.log
status=${PIPESTATUS[0]}
set -e
summary=$(grep -E "Total: [0-9]+" /tmp/xunit-$$.log | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
rm -f /tmp/xunit-$$.log
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
exit $status
