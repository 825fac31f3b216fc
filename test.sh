#!/usr/bin/env bash
# Builds everything from a clean checkout and runs all tests: the game's under Mono with the xunit
# console runner, the content processor's with dotnet test. Fails when either fails.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Transformer.sln -c Release
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/Transformer.Tests/bin/Release/net48/Transformer.Tests.dll
dotnet test tests/TransformerPipeline.Tests -c Release --no-build
