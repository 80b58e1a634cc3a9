#!/usr/bin/env bash
# Builds and runs the tests: PostgreSQL with the schema, the MongoDB stand-in, then dotnet test.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/postgres.sh
source scripts/mongo-stand-in.sh
dotnet test tests/MonitoringStation.Tests
