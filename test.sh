#!/usr/bin/env bash
# Builds everything (the device stand-in included) and runs the tests on a virtual X display with
# a window manager (Mono raises Form.Activated only under one).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -nologo -v q -clp:ErrorsOnly
export MONO_IOMAP=all LANG=C FONTCONFIG_FILE="$PWD/stubs/device/fonts.conf"
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
xvfb-run -a -s "-screen 0 800x600x24" bash -c '
  matchbox-window-manager -use_titlebar no >/dev/null 2>&1 &
  sleep 1
  mono "$0" tests/bin/Debug/Tests.dll -parallel none -noshadow' "$runner" | tee tests/bin/last-run.txt
summary=$(grep -o "Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*" tests/bin/last-run.txt | tail -1)
total=$(echo "$summary" | sed 's/Total: \([0-9]*\).*/\1/'); failed=$(echo "$summary" | sed 's/.*Failed: //')
echo "tests: $((total - failed)) passed, $failed failed"
[ -n "$summary" ] && [ "$failed" = 0 ] && ! grep -q "Errors: [1-9]" tests/bin/last-run.txt
