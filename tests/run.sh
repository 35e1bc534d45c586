#!/usr/bin/env bash
# Builds the solution and runs every test under Mono (and Xvfb when no display is set).
# Prints "N passed, N failed" on its own line; exits non-zero if the build or a test fails.
set -u
cd "$(dirname "$0")/.."
dotnet build Spectrum.sln -nologo -v q || exit 1
export MONO_IOMAP=all
xvfb=""
if [ -z "${DISPLAY:-}" ]; then
    for n in $(seq 90 120); do [ -e /tmp/.X11-unix/X$n ] || break; done
    Xvfb :$n -screen 0 1280x1024x24 >/dev/null 2>&1 & xvfb=$!
    export DISPLAY=:$n
    sleep 1
fi
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
# The runner runs from build/ with the tests' .config as its own, in one application domain:
# Mono reads the settings (the stand-ins' addresses) from the entry program's .config.
cp "$packages"/xunit.runner.console/2.9.3/tools/net48/{xunit.console.exe,*.dll} build/
cp build/Tests.dll.config build/xunit.console.exe.config
(cd build && timeout 1800 mono xunit.console.exe Tests.dll -xml TestResults.xml -noshadow -appdomains denied "$@")
rc=$?
[ -n "$xvfb" ] && kill $xvfb
python3 - <<'PY'
import xml.etree.ElementTree as ET
try:
    a = ET.parse('build/TestResults.xml').getroot().find('assembly')
    print("%s passed, %s failed" % (a.get('passed'), int(a.get('failed')) + int(a.get('errors', 0))))
except Exception as e:
    print("0 passed, 1 failed")
PY
exit $rc
