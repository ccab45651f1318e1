#!/usr/bin/env bash
# Comando di test del README: installa cio' che manca, compila la soluzione, avvia PostgreSQL e lo
# stand-in di SQL Server su un database nuovo, esegue i test sotto Mono e Xvfb e ferma entrambi;
# l'ultima riga e' "N passed, N failed".
set -euo pipefail
. "$(dirname "$0")/common.sh"
installa_dipendenze
compila
compila_standin
trap ferma_servizi EXIT
ferma_servizi
avvia_database
crea_database
avvia_standin nuovo
TEST_BIN="$RADICE/tests/GarviZo.Tests/bin/Debug/net48"
RUNNER=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
RISULTATI="$TEST_BIN/risultati.xml"
rm -f "$RISULTATI"
set +e
(cd "$TEST_BIN" && xvfb-run -a mono "$RUNNER" GarviZo.Tests.dll -parallel none -noshadow -xml "$RISULTATI")
esito=$?
set -e
[ -f "$RISULTATI" ] || { echo "0 passed, 1 failed"; exit 1; }
riga=$(grep -o '<assembly [^>]*>' "$RISULTATI" | head -1)
passati=$(echo "$riga" | sed -E 's/.* passed="([0-9]+)".*/\1/')
falliti=$(echo "$riga" | sed -E 's/.* failed="([0-9]+)".*/\1/')
errori=$(echo "$riga" | sed -E 's/.* errors="([0-9]+)".*/\1/')
falliti=$((falliti + errori))
echo "$passati passed, $falliti failed"
[ "$esito" -eq 0 ] && [ "$falliti" -eq 0 ] && [ "$passati" -gt 0 ]
