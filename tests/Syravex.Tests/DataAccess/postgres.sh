# Sourced by run-tests.sh: the site database for the tests that reach it through 039.
# syravex_pg_start makes sure a PostgreSQL server answers on 127.0.0.1:$SYRAVEX_PG_PORT (default
# 5432), starting a throwaway one in a temporary data folder (as the postgres user when run as
# root) if none answers, then creates the database "syravex" anew and loads 039's schema into it.
# It also gives the services their database setting (041's EnvironmentInfo.GetDBConnect, the
# registry value DBConnect, which Mono keeps in files under $MONO_REGISTRY_PATH).
# syravex_pg_stop stops and removes a server that syravex_pg_start started.
export SYRAVEX_PG_PORT="${SYRAVEX_PG_PORT:-5432}"
syravex_pg_dir=""
syravex_pg_as=()
syravex_registry_dir=""

syravex_pg_start() {
  local bin
  if ! pg_isready -q -h 127.0.0.1 -p "$SYRAVEX_PG_PORT"; then
    bin=$(ls -d /usr/lib/postgresql/*/bin 2>/dev/null | sort -V | tail -1)
    [ -x "$bin/initdb" ] || { echo "PostgreSQL is not installed (Debian package postgresql)." >&2; return 1; }
    syravex_pg_dir=$(mktemp -d /tmp/syravex-pg.XXXXXX)
    if [ "$(id -u)" = 0 ]; then
      chown postgres "$syravex_pg_dir"
      syravex_pg_as=(runuser -u postgres --)
    fi
    # The socket goes into the data folder, so that servers in other network namespaces on the
    # same port do not share a lock file.
    (cd / && "${syravex_pg_as[@]}" "$bin/initdb" -D "$syravex_pg_dir/data" -A trust -U postgres >/dev/null &&
      "${syravex_pg_as[@]}" "$bin/pg_ctl" -D "$syravex_pg_dir/data" -l "$syravex_pg_dir/log" -w \
        -o "-p $SYRAVEX_PG_PORT -k $syravex_pg_dir -c listen_addresses=127.0.0.1" start >/dev/null)
  fi
  local psql=(env PGOPTIONS=--client-min-messages=warning psql -X -q -h 127.0.0.1 -p "$SYRAVEX_PG_PORT" -U postgres -v ON_ERROR_STOP=1)
  if [ -z "${MONO_REGISTRY_PATH:-}" ]; then
    syravex_registry_dir=$(mktemp -d /tmp/syravex-registry.XXXXXX)
    export MONO_REGISTRY_PATH="$syravex_registry_dir"
  fi
  mkdir -p "$MONO_REGISTRY_PATH/LocalMachine/software/syravex/nextiva"
  printf '<values>\n<value name="DBConnect" type="string">Host=127.0.0.1;Port=%s;Database=syravex;Username=postgres</value>\n</values>\n' \
    "$SYRAVEX_PG_PORT" > "$MONO_REGISTRY_PATH/LocalMachine/software/syravex/nextiva/values.xml"
  "${psql[@]}" -d postgres -c "DROP DATABASE IF EXISTS syravex WITH (FORCE)" -c "CREATE DATABASE syravex" &&
    "${psql[@]}" -d syravex -f Syravex.Video.Data.DataAccess/sql/SiteDatabase.sql >/dev/null
}

syravex_pg_stop() {
  if [ -n "$syravex_pg_dir" ]; then
    local bin
    bin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
    (cd / && "${syravex_pg_as[@]}" "$bin/pg_ctl" -D "$syravex_pg_dir/data" -m fast -w stop >/dev/null) || true
    rm -rf "$syravex_pg_dir"
    syravex_pg_dir=""
  fi
  if [ -n "$syravex_registry_dir" ]; then
    rm -rf "$syravex_registry_dir"
    syravex_registry_dir=""
  fi
}
