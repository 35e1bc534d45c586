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
# One test at a time: Mono's Windows Forms share one X connection, and forms built on two
# threads at once crash it natively.
cp "$packages"/xunit.runner.console/2.9.3/tools/net48/{xunit.console.exe,*.dll} build/
cp build/Tests.dll.config build/xunit.console.exe.config
rm -f build/TestResults.xml
(cd build && exec mono xunit.console.exe Tests.dll -xml TestResults.xml -noshadow -appdomains denied -parallel none "$@") &
runner=$!
# The program's foreground threads (its log writer among them) keep the runner's process alive
# after the last test: it is ended once the results are written (or after 30 minutes).
for i in $(seq 900); do
    kill -0 $runner 2>/dev/null || break
    [ -s build/TestResults.xml ] && { sleep 3; break; }
    sleep 2
done
kill $runner 2>/dev/null
[ -n "$xvfb" ] && kill $xvfb
python3 - <<'PY'
import sys
import xml.etree.ElementTree as ET
try:
    a = ET.parse('build/TestResults.xml').getroot().find('assembly')
    failed = int(a.get('failed')) + int(a.get('errors', 0))
    print("%s passed, %s failed" % (a.get('passed'), failed))
    sys.exit(1 if failed else 0)
except Exception as e:
    print("0 passed, 1 failed")
    sys.exit(1)
PY
