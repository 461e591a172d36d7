#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono, with the display and servers they need.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
PIDS=""
TMPSRV=$(mktemp -d /tmp/testes_srv.XXXXXX)
PGBIN=/usr/lib/postgresql/15/bin
# PostgreSQL refuses to run as root: as root its commands run as the postgres user.
como_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
finaliza() {
    [ -f "$TMPSRV/pg/PG_VERSION" ] && como_pg "$PGBIN/pg_ctl" -D "$TMPSRV/pg" -m immediate stop >/dev/null 2>&1 || true
    for p in $PIDS; do kill "$p" 2>/dev/null || true; done
    sleep 1; rm -rf "$TMPSRV"
}
trap finaliza EXIT
# First port from $1 up that nothing on 127.0.0.1 listens on.
porta_livre() { local p=$1; while (exec 3<>"/dev/tcp/127.0.0.1/$p") 2>/dev/null; do p=$((p+1)); done; echo "$p"; }
if [ -z "${DISPLAY:-}" ]; then
    # Xvfb picks a free display and writes its number once it accepts connections.
    Xvfb -displayfd 5 -screen 0 1280x1024x24 -nolisten tcp 5>"$TMPSRV/display" >/dev/null 2>&1 &
    PIDS="$PIDS $!"
    for i in $(seq 100); do [ -s "$TMPSRV/display" ] && break; sleep 0.1; done
    export DISPLAY=":$(tr -d '[:space:]' < "$TMPSRV/display")"
fi
# PostgreSQL 15: a throwaway cluster in $TMPSRV/pg, on 127.0.0.1, trust authentication, database "teste".
export TESTE_PG_HOST=127.0.0.1 TESTE_PG_PORT=$(porta_livre 54320) TESTE_PG_DB=teste TESTE_PG_USER=postgres
[ "$(id -u)" = 0 ] && chown postgres "$TMPSRV" && chmod 755 "$TMPSRV"
como_pg "$PGBIN/initdb" -D "$TMPSRV/pg" -A trust -U postgres -E UTF8 >/dev/null
como_pg "$PGBIN/pg_ctl" -D "$TMPSRV/pg" -l "$TMPSRV/pg.log" -w -o "-p $TESTE_PG_PORT -k $TMPSRV -c listen_addresses=127.0.0.1" start >/dev/null
como_pg "$PGBIN/createdb" -h 127.0.0.1 -p "$TESTE_PG_PORT" -U postgres teste
# Firebird 3: its own root ($FIREBIRD) with a copy of Debian's security database, SYSDBA's
# password set by this script, the server on 127.0.0.1 and an empty database made with isql-fb.
export TESTE_FB_HOST=127.0.0.1 TESTE_FB_PORT=$(porta_livre 30550) TESTE_FB_USER=SYSDBA TESTE_FB_SENHA=masterkey
export TESTE_FB_DB="$TMPSRV/fb/teste.fdb"
mkdir -p "$TMPSRV/fb"
cp /var/lib/firebird/3.0/system/security3.fdb "$TMPSRV/fb/"
printf 'RemoteServicePort = %s\nRemoteBindAddress = 127.0.0.1\nServerMode = Super\nSecurityDatabase = %s\n' \
    "$TESTE_FB_PORT" "$TMPSRV/fb/security3.fdb" > "$TMPSRV/fb/firebird.conf"
echo "security.db = $TMPSRV/fb/security3.fdb" > "$TMPSRV/fb/databases.conf"
(
    export FIREBIRD="$TMPSRV/fb" FIREBIRD_LOCK="$TMPSRV/fb" FIREBIRD_TMP="$TMPSRV/fb"
    echo "create or alter user SYSDBA password '$TESTE_FB_SENHA' using plugin Srp; commit;" | isql-fb -q -user SYSDBA "$TMPSRV/fb/security3.fdb"
    exec /usr/sbin/firebird >"$TMPSRV/fb.log" 2>&1
) &
PIDS="$PIDS $!"
for i in $(seq 50); do (exec 3<>"/dev/tcp/127.0.0.1/$TESTE_FB_PORT") 2>/dev/null && break; sleep 0.2; done
echo "create database '127.0.0.1/$TESTE_FB_PORT:$TESTE_FB_DB' user '$TESTE_FB_USER' password '$TESTE_FB_SENHA' default character set UTF8;" | isql-fb -q
dotnet test Solucao.sln "$@"
