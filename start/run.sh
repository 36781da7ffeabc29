#!/usr/bin/env bash
# Starts the program with what it needs from stubs/: the recipe server stand-in on 127.0.0.1, then the
# program against it; the server stops when the program ends. Arguments go to the program (e.g. --data DIR).
set -euo pipefail
cd "$(dirname "$0")/.."
PORT="${PORT:-5080}"
dotnet build BrileRia.sln -nologo -v q >/dev/null
dotnet stubs/RecipeServer/bin/Debug/net10.0/RecipeServer.dll --urls "http://127.0.0.1:$PORT" >/dev/null 2>&1 &
SERVER=$!
trap 'kill $SERVER' EXIT
until curl -s "http://127.0.0.1:$PORT/" >/dev/null; do sleep 0.2; done
dotnet start/bin/Debug/net10.0/Start.dll --server "http://127.0.0.1:$PORT" "$@"
