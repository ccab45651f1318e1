#!/usr/bin/env bash
# Comando di avvio del README: compila se serve, avvia PostgreSQL e lo stand-in di SQL Server se
# non sono gia' avviati (creando il database la prima volta) e avvia GarviZo.exe sotto Mono
# (sotto Xvfb quando non c'e' un display).
set -euo pipefail
. "$(dirname "$0")/common.sh"
installa_dipendenze
[ -f "$BIN/GarviZo.exe" ] || compila
[ -f "$STANDIN" ] || compila_standin
[ -f "$SERVIZIOWEB" ] || compila_servizioweb
avvia_database
database_esiste || crea_database
avvia_standin
avvia_servizioweb
cd "$BIN"
if [ -n "${DISPLAY:-}" ]; then
  exec mono GarviZo.exe "$@"
else
  exec xvfb-run -a -s "-screen 0 1280x1024x24" mono GarviZo.exe "$@"
fi
