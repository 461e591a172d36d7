#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono, with the display and servers they need.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:99
    Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
    trap 'kill $! 2>/dev/null || true' EXIT
    sleep 1
fi
dotnet test Solucao.sln "$@"
