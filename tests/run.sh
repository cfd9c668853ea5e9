#!/usr/bin/env bash
# Builds the program and its tests, runs them under Mono with a display (one at a time: WinForms
# under Mono is not thread-safe) and ends with the line 'N passed, N failed'.
set -u
cd "$(dirname "$0")"
dotnet build PDF_Builder.Tests.csproj -nologo -v q -clp:ErrorsOnly || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
xml=$(mktemp)
if [ -n "${DISPLAY:-}" ]; then
  mono "$runner" bin/Debug/net48/PDF_Builder.Tests.dll -parallel none -noshadow -noappdomain -xml "$xml"
else
  xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" bin/Debug/net48/PDF_Builder.Tests.dll -parallel none -noshadow -noappdomain -xml "$xml"
fi
code=$?
passed=$(grep -o 'result="Pass"' "$xml" | wc -l)
failed=$(grep -o 'result="Fail"' "$xml" | wc -l)
rm -f "$xml"
echo "$passed passed, $failed failed"
[ "$code" = 0 ] && [ "$failed" = 0 ] && [ "$passed" -gt 0 ]
