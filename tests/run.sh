#!/usr/bin/env bash
# Builds the program and its tests, runs them under Mono and Xvfb, and prints "N passed, N failed".
set -u
cd "$(dirname "$0")"
dotnet build -nologo -v q 680xAssembler.Tests.csproj || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
# The tests keep recent lists and window settings in a home of their own.
export HOME=$(mktemp -d)
log=$(mktemp)
if [ -n "${DISPLAY:-}" ]; then
  mono "$runner" bin/Debug/net48/680xAssembler.Tests.dll -noappdomain -parallel none 2>&1 | tee "$log"
else
  xvfb-run -a mono "$runner" bin/Debug/net48/680xAssembler.Tests.dll -noappdomain -parallel none 2>&1 | tee "$log"
fi
summary=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+" "$log" | tail -1)
total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')
errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
[ -n "$summary" ] || { echo "0 passed, 1 failed"; exit 1; }
failed=$((failed + errors))
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$total" -gt 0 ]
