#!/usr/bin/env bash
# Builds the solution and starts draterio under Mono (MONO_IOMAP=all) from the application folder
# /tmp/draterio, holding the example script and the example ldxbd.cfg: "sqlite" (default) or
# "interbase" (Debian's firebird3.0-server on 127.0.0.1, run as root). Needs a display (DISPLAY).
set -euo pipefail
cd "$(dirname "$0")/.."
PASTA=/tmp/draterio
dotnet build Solucao.sln -v q -nologo
mkdir -p "$PASTA"
cp -r draterio/bin/Debug/net48/. draterio/exemplo/atualizacao.sql "$PASTA/"
if [ "${1:-sqlite}" = interbase ]; then
    # Debian's firebird3.0-server as installed (started here when nothing listens on 3050), with
    # the SYSDBA password Debian made; it goes into the cfg the way the program stores it.
    . /etc/firebird/3.0/SYSDBA.password
    if ! (exec 3<>/dev/tcp/127.0.0.1/3050) 2>/dev/null; then
        /usr/sbin/firebird >/dev/null 2>&1 &
        trap "kill $! 2>/dev/null || true" EXIT
        for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/3050) 2>/dev/null && break; sleep 0.2; done
    fi
    SENHA=$(python3 - "$PASTA/liblmmcwin32.so" "$ISC_PASSWORD" <<'PY'
import ctypes, sys
lib = ctypes.CDLL(sys.argv[1])
lib.ldxstrcryptw.restype = ctypes.POINTER(ctypes.c_uint16)
r = lib.ldxstrcryptw(10, ctypes.create_string_buffer(sys.argv[2].encode('utf-16-le') + b'\0\0'))
print(''.join('%02X' % r[i] for i in range(len(sys.argv[2]))))
PY
)
    sed "s/^Senha=.*/Senha=$SENHA\r/" draterio/exemplo/interbase/ldxbd.cfg > "$PASTA/ldxbd.cfg"
    [ -f "$PASTA/exemplo.fdb" ] || echo "create database '127.0.0.1:$PASTA/exemplo.fdb' user 'SYSDBA' password '$ISC_PASSWORD';" | isql-fb -q
else
    cp draterio/exemplo/ldxbd.cfg "$PASTA/"
fi
cd "$PASTA"
MONO_IOMAP=all mono draterio.exe
