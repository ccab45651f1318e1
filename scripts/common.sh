# Funzioni comuni ai comandi del README (test e avvio). Da includere con: . scripts/common.sh
RADICE="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
BIN="$RADICE/003_GarviZo/bin/Debug/net48"
export MONO_IOMAP=all
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1

# Installa con apt-get solo cio' che manca: Mono con le librerie di WinForms, System.Data,
# ServiceModel e Configuration, e Xvfb
installa_dipendenze() {
  local mancanti=()
  command -v mono >/dev/null || mancanti+=(mono-runtime)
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
