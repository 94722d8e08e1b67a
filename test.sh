#!/bin/bash
# Builds every part and runs all tests: xunit 2 for net48, run by xunit.runner.console under mono.
set -e
cd "$(dirname "$0")"
dotnet build SytaVikAspNet.slnx -nologo -v q
PACKAGES=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: *//')
mono "$PACKAGES/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/SytaVik.Tests.dll -noshadow
