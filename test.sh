#!/bin/bash
# Builds the solution and runs every test assembly (xunit console under Mono, in a virtual display).
# Prints a closing line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
dotnet build PELNERIX.sln -nologo -v q || exit 1
packages=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
passed=0; failed=0; status=0
for dll in out/tests/*.Tests.dll; do
  log=$(mktemp)
  MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" mono --debug "$runner" "$dll" -parallel none -noshadow >"$log" 2>&1 || status=1
  cat "$log"
  line=$(grep -E 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$log" | tail -1)
  if [ -z "$line" ]; then status=1; failed=$((failed + 1)); rm -f "$log"; continue; fi
  total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$line")
  errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$line")
  fails=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$line")
  skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$line")
  passed=$((passed + total - fails - skipped)); failed=$((failed + fails + errors))
  rm -f "$log"
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] && exit $status || exit 1
