#!/usr/bin/env bash
# Starts one edition: ./start.sh mPhoneSchedule|mPhoneSchedule_SP [m|n|f|x|l ...]
# The device stand-in keeps its state in $CEDEVICE_DIR (default .device/); a new folder gets the
# installer's part: the app key (src/Setup/registry.txt) and the start-up shortcut.
set -euo pipefail
cd "$(dirname "$0")"
edition="$1"; shift
dotnet build "src/$edition/$edition.csproj" -nologo -v q -clp:ErrorsOnly >/dev/null
export CEDEVICE_DIR="${CEDEVICE_DIR:-$PWD/.device}" MONO_IOMAP=all FONTCONFIG_FILE="$PWD/stubs/device/fonts.conf"
exe="$PWD/src/$edition/bin/Debug/$edition.exe"
if [ ! -f "$CEDEVICE_DIR/registry.txt" ]; then
  mkdir -p "$CEDEVICE_DIR/Windows/StartUp"
  cp src/Setup/registry.txt "$CEDEVICE_DIR/registry.txt"
  target="\"$exe\""
  printf '%s#%s' "${#target}" "$target" > "$CEDEVICE_DIR/Windows/StartUp/mPhoneSchedule.lnk"
fi
exec mono "$exe" "$@"
