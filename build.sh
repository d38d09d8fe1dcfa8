#!/usr/bin/env bash
# Builds everything (the C stand-in, then the .NET solution) and runs the tests.
set -euo pipefail
cd "$(dirname "$0")"
make -s -C stubs/libspark
[ -d stubs/s3/node_modules/s3rver ] || npm ci --prefix stubs/s3 --no-audit --no-fund --silent
dotnet build briribex.slnx -nologo -v:q -clp:NoSummary
dotnet test tests/tests.csproj --no-build -nologo
dotnet test build/spark_historical_tests/spark_historical_tests.csproj --no-build -nologo
bin/sparkcmd test --type Unit
