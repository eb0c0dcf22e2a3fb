#!/usr/bin/env bash
# Builds the suite and runs its tests under Mono; prints "N passed, N failed" and fails when a test fails.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build RevitSuite.sln -nologo -v:q
dotnet build tests/Tests.csproj -nologo -v:q
runner="$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48" -name xunit.console.exe | head -1)"
export MONO_IOMAP=all
# The parts log to "Logs" and "logs" beside the assembly, one folder on Windows; start without either.
rm -rf tests/bin/Debug/net48/Logs tests/bin/Debug/net48/logs
set +e
mono "$runner" tests/bin/Debug/net48/Suite.Tests.dll -noshadow -nologo -xml tests/bin/results.xml
rc=$?
set -e
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("tests/bin/results.xml").getroot().find("assembly")
print(f"{a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed")
PY
exit $rc
