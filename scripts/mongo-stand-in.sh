#!/usr/bin/env bash
# Sourced by test.sh and start.sh: builds the MongoDB stand-in of stubs/ and starts it in the
# background with the arguments given (a port, a readings file); it stops when the caller exits.
dotnet build stubs/MongoStandIn -nologo -v q
dotnet stubs/MongoStandIn/bin/Debug/net10.0/MongoStandIn.dll "$@" &
mongo_stand_in=$!
trap 'kill $mongo_stand_in 2>/dev/null || true' EXIT
for _ in $(seq 100); do
    (exec 3<>/dev/tcp/127.0.0.1/27017) 2>/dev/null && break
    sleep 0.1
done
