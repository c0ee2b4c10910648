#!/bin/sh
# Builds the program, the stand-ins and the tests, and runs every test under mono, each in a
# process of its own: one run of the program's windows a process.
# The tests open windows: run it on a display, e.g. xvfb-run -a sh tests/run.sh
set -e
cd "$(dirname "$0")/.."
dotnet build tests/Tests.csproj
nunit="${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.consolerunner/3.16.3/tools/nunit3-console.exe"
tests=tests/bin/Debug/net48/winmo_hyves.Tests.dll
result=tests/bin/result.xml
mono "$nunit" "$tests" --noheader "--explore=tests/bin/tests.txt;format=cases" > /dev/null
failed=0
for test in $(cat tests/bin/tests.txt); do
    rm -f $result
    MONO_PATH=tests/bin/Debug/net48 mono "$nunit" "$tests" --inprocess --domain=None --noheader \
        --where "test == $test" "--result=$result" > tests/bin/test.log 2>&1 &
    # Mono may keep a process whose Windows Forms thread still polls: the written result decides.
    for wait in $(seq 600); do
        if grep -q '<test-run [^>]*result=' $result 2>/dev/null || ! kill -0 $! 2>/dev/null; then break; fi
        sleep 0.2
    done
    sleep 0.5
    kill -9 $! 2>/dev/null || true
    if grep -q '<test-run [^>]*result="Passed"' $result 2>/dev/null; then
        echo "passed: $test"
    else
        cat tests/bin/test.log
        echo; echo "FAILED: $test"
        failed=1
    fi
done
exit $failed
