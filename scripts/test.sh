#!/usr/bin/env bash
# Builds the site, starts it on a fresh database, runs the tests in tests/ against it and stops it again.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")/.." && pwd)
dotnet build "$ROOT/Web/Web.csproj" -nologo -v q
bash "$ROOT/scripts/stop.sh"
trap 'bash "$ROOT/scripts/stop.sh"' EXIT
bash "$ROOT/scripts/start.sh" --fresh
dotnet test "$ROOT/tests/Site.Tests.csproj" -nologo
