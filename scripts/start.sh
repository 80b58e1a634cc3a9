#!/usr/bin/env bash
# Starts PostgreSQL with the schema, the MongoDB stand-in (given readings: bash scripts/start.sh
# readings.json), then the app on http://127.0.0.1:5000.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/postgres.sh
source scripts/mongo-stand-in.sh "$@"
dotnet run --project src --urls http://127.0.0.1:5000
