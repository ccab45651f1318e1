# Funzioni comuni ai comandi del README (test e avvio). Da includere con: . scripts/common.sh
RADICE="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
BIN="$RADICE/GarviZo/bin/Debug/net48"
export MONO_IOMAP=all
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1

# Installa con apt-get solo cio' che manca: Mono con le librerie di WinForms, System.Data,
# ServiceModel e Configuration, e Xvfb
installa_dipendenze() {
  local mancanti=()
  command -v mono >/dev/null || mancanti+=(mono-runtime)
  # le altre librerie del framework che il programma e i test caricano (Xml.Linq, IdentityModel,
  # Runtime.Serialization, Microsoft.CSharp, facciate)
  dpkg -s mono-devel >/dev/null 2>&1 || mancanti+=(mono-devel)
  [ -f /usr/lib/mono/4.5/System.Windows.Forms.dll ] || mancanti+=(libmono-system-windows-forms4.0-cil)
  [ -f /usr/lib/mono/4.5/System.Data.dll ] || mancanti+=(libmono-system-data4.0-cil)
  [ -f /usr/lib/mono/4.5/System.ServiceModel.dll ] || mancanti+=(libmono-system-servicemodel4.0a-cil)
  [ -f /usr/lib/mono/4.5/System.Configuration.dll ] || mancanti+=(libmono-system-configuration4.0-cil)
  [ -f /usr/lib/mono/4.5/System.Data.DataSetExtensions.dll ] || mancanti+=(libmono-system-data-datasetextensions4.0-cil)
  command -v xvfb-run >/dev/null || mancanti+=(xvfb xauth)
  if [ ${#mancanti[@]} -gt 0 ]; then
    echo "Installazione: ${mancanti[*]}"
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${mancanti[@]}" >/dev/null
  fi
}

compila() {
  dotnet build "$RADICE/GarviZo.sln" -nologo -v q
}

# Database: PostgreSQL (pacchetto Debian, eseguito come utente postgres) con davanti lo stand-in
# di SQL Server (stubs/SqlServer), in ascolto dove dice Connection.config, con il suo login
PG_DATI=${PG_DATI:-/tmp/garvizo-postgresql}
PG_PORTA=${PG_PORTA:-54330}
STANDIN="$RADICE/stubs/SqlServer/bin/Debug/net10.0/SqlServerStandIn.dll"
STANDIN_PID=$PG_DATI.standin.pid
CONNESSIONE=$(grep -o 'connectionString="[^"]*"' "$RADICE/DataAccessTier/Connection.config")
campo_connessione() { echo "$CONNESSIONE" | sed -E "s/.*[\";]$1=([^;\"]*).*/\1/"; }
SORGENTE=$(campo_connessione "Data Source")
export SQLSERVER_INDIRIZZO="${SORGENTE%%,*}" SQLSERVER_PORTA="${SORGENTE##*,}"
export SQLSERVER_UTENTE=$(campo_connessione "User ID") SQLSERVER_PASSWORD=$(campo_connessione "Password")
export SQLSERVER_POSTGRESQL="Host=127.0.0.1;Port=$PG_PORTA;Username=garvizo;Password=garvizo;Database=garvizo"

pg_bin() { ls -d /usr/lib/postgresql/*/bin 2>/dev/null | sort -V | tail -1; }
come_postgres() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
psql_admin() { PGOPTIONS="-c client_min_messages=warning" come_postgres "$(pg_bin)/psql" -h "$PG_DATI" -p "$PG_PORTA" -U postgres -d postgres -v ON_ERROR_STOP=1 -q "$@"; }
porta_aperta() { (exec 3<>"/dev/tcp/$1/$2") 2>/dev/null; }

# Installa PostgreSQL se manca e avvia un server tutto suo su 127.0.0.1 (dati in $PG_DATI)
avvia_database() {
  if [ -z "$(pg_bin)" ]; then
    echo "Installazione: postgresql"
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
  fi
  porta_aperta 127.0.0.1 "$PG_PORTA" && return 0
  if [ ! -f "$PG_DATI/PG_VERSION" ]; then
    mkdir -p "$PG_DATI"
    [ "$(id -u)" = 0 ] && chown postgres: "$PG_DATI"
    come_postgres "$(pg_bin)/initdb" -D "$PG_DATI" -U postgres -E UTF8 --locale=C.UTF-8 \
      --auth-local=trust --auth-host=scram-sha-256 >/dev/null
  fi
  come_postgres "$(pg_bin)/pg_ctl" -D "$PG_DATI" -l "$PG_DATI/server.log" -w -s \
    -o "-p $PG_PORTA -k $PG_DATI -c listen_addresses=127.0.0.1" start
}

# Database nuovo: lo schema e i dati di riferimento, in T-SQL, attraverso la traduzione dello stand-in
crea_database() {
  psql_admin -c "DROP DATABASE IF EXISTS garvizo WITH (FORCE)" -c "DROP ROLE IF EXISTS garvizo" \
    -c "CREATE ROLE garvizo LOGIN SUPERUSER PASSWORD 'garvizo'" -c "CREATE DATABASE garvizo OWNER garvizo"
  dotnet "$STANDIN" --script "$RADICE"/DataAccessTier/sql/GarviZo.sql "$RADICE"/DataAccessTier/sql/GarviZoDati.sql
}

database_esiste() { [ "$(psql_admin -tAc "SELECT 1 FROM pg_database WHERE datname = 'garvizo'")" = 1 ]; }

compila_standin() {
  dotnet build "$RADICE/stubs/SqlServer/SqlServerStandIn.csproj" -nologo -v q
}

# Avvia lo stand-in in background e attende che la porta sia aperta; con "nuovo" non usa uno
# stand-in gia' in ascolto (di un'altra copia del progetto) ma attende che la porta si liberi
avvia_standin() {
  if [ "${1:-}" = nuovo ]; then
    for _ in $(seq 300); do porta_aperta "$SQLSERVER_INDIRIZZO" "$SQLSERVER_PORTA" || break; sleep 1; done
  fi
  porta_aperta "$SQLSERVER_INDIRIZZO" "$SQLSERVER_PORTA" && return 0
  nohup dotnet "$STANDIN" >"$PG_DATI.standin.log" 2>&1 &
  echo $! >"$STANDIN_PID"
  for _ in $(seq 60); do
    porta_aperta "$SQLSERVER_INDIRIZZO" "$SQLSERVER_PORTA" && return 0
    sleep 0.5
  done
  cat "$PG_DATI.standin.log" >&2
  return 1
}

ferma_servizi() {
  if [ -f "$STANDIN_PID" ]; then kill "$(cat "$STANDIN_PID")" 2>/dev/null || true; rm -f "$STANDIN_PID"; fi
  [ -f "$PG_DATI/postmaster.pid" ] && come_postgres "$(pg_bin)/pg_ctl" -D "$PG_DATI" -m fast -w -s stop || true
}

# Stand-in del servizio web dell'albo fornitori (stubs/ServizioWeb), all'indirizzo dell'endpoint di
# GarviZo/app.config; salva i file caricati in $SERVIZIOWEB_CARTELLA
SERVIZIOWEB="$RADICE/stubs/ServizioWeb/bin/Debug/net10.0/ServizioWebStandIn.dll"
SERVIZIOWEB_PID=/tmp/garvizo-servizioweb.pid
export SERVIZIOWEB_INDIRIZZO=$(grep -o 'address="[^"]*"' "$RADICE/GarviZo/app.config" | head -1 | sed -E 's/address="(.*)"/\1/')
export SERVIZIOWEB_CARTELLA="${SERVIZIOWEB_CARTELLA:-/tmp/garvizo-servizioweb}"

compila_servizioweb() {
  dotnet build "$RADICE/stubs/ServizioWeb/ServizioWebStandIn.csproj" -nologo -v q
}

avvia_servizioweb() {
  local host_porta=$(echo "$SERVIZIOWEB_INDIRIZZO" | sed -E 's#^[a-z]+://([^/]+).*#\1#')
  porta_aperta "${host_porta%:*}" "${host_porta##*:}" && return 0
  nohup dotnet "$SERVIZIOWEB" >/tmp/garvizo-servizioweb.log 2>&1 &
  echo $! >"$SERVIZIOWEB_PID"
  for _ in $(seq 60); do
    porta_aperta "${host_porta%:*}" "${host_porta##*:}" && return 0
    sleep 0.5
  done
  cat /tmp/garvizo-servizioweb.log >&2
  return 1
}

ferma_servizioweb() {
  if [ -f "$SERVIZIOWEB_PID" ]; then kill "$(cat "$SERVIZIOWEB_PID")" 2>/dev/null || true; rm -f "$SERVIZIOWEB_PID"; fi
}
