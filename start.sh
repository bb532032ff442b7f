#!/usr/bin/env bash
# Starts the stand-in registration server (stubs/CpsServer) and the host pointed at it by its base-URL argument.
# Usage: ./start.sh [PORT]   (default 5080). Type on stdin: show, type NAME TEXT, tap NAME, choose TEXT, back, quit.
# The phone's storage is $BRARINOR_PHONE_DIR (default ~/.local/share/BrariNorPhone), so a second start comes up registered.
set -e
cd "$(dirname "$0")"
PORT="${1:-5080}"
dotnet build stubs/CpsServer -nologo -v q -clp:ErrorsOnly
dotnet build host -nologo -v q -clp:ErrorsOnly
dotnet stubs/CpsServer/bin/Debug/net10.0/CpsServer.dll "$PORT" &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
for _ in $(seq 100); do
    (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && break
    kill -0 $SERVER 2>/dev/null || exit 1
    sleep 0.1
done
dotnet run --no-build --project host -- "http://127.0.0.1:$PORT/"
