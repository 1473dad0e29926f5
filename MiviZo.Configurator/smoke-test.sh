#!/bin/bash
# Opens the configurator (MiviZo.Configurator.exe, net48) under Mono and Xvfb on a throwaway copy of its
# build output, with a web folder (wwwroot/index.html, wwwroot/configuration.js) and settings a user saved
# beside it, and checks that the form opens, that the settings maintenance (-d, as Save runs it) wrote
# CommandXSettings.json keeping the saved settings, configuration.js, index.html and .well-known/security.txt,
# and that the server's build (MiviZo/MiviZo.csproj) copies that .well-known from its installation folder.
# Needs: mono-complete xvfb xauth xdotool imagemagick, the .NET SDK.
# Usage: MiviZo.Configurator/smoke-test.sh [build output folder]   (default: bin/Debug/net48)
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
out=$(cd "${1:-$here/bin/Debug/net48}" && pwd)
run=$(mktemp -d /tmp/configurator-smoke.XXXXXX)
cp -r "$out"/. "$run"/
rm -rf "$run/CommandXSettings.json" "$run/logs" "$run/.well-known" "$run/wwwroot"
mkdir -p "$run/wwwroot"
printf '<!doctype html>\n<html>\n<head>\n<script src="configuration.js?v=0"></script>\n</head>\n<body></body>\n</html>\n' > "$run/wwwroot/index.html"
echo "window.backendUrl = '';" > "$run/wwwroot/configuration.js"
echo '{"FrontendUrl": "http://127.0.0.1:5080", "ExecutionModeSettings": {"RunAsService": false}, "UseOAuthOnlyAuthentication": true, "BranemexMobile": {"Authority": "https://login.example"}}' > "$run/CommandXSettings.json"
# No Windows service manager here: the stand-in cmd.exe answers the settings processor's sc commands.
export PATH="$here/../stubs/WindowsCmd:$PATH" RUN="$run"
xvfb-run -a -s "-screen 0 1280x1024x24" bash -c '
  cd "$RUN"
  mono MiviZo.Configurator.exe -d > "$RUN/mono.log" 2>&1 &
  pid=$!
  for i in $(seq 1 90); do
    if xdotool search --name "CommandX.Web configurator" >/dev/null 2>&1 && [ -f "$RUN/.well-known/security.txt" ]; then break; fi
    # "The settings have been updated": the security file is written once its box is closed.
    if xdotool search --onlyvisible --name "^OK$" >/dev/null 2>&1; then xdotool key Return; fi
    sleep 1
  done
  sleep 3
  import -window root "$RUN/screenshot.png" || true
  kill $pid 2>/dev/null || true
  wait $pid 2>/dev/null || true'
fail() { echo "configurator smoke test FAILED: $1 (see $run)"; cat "$run/mono.log" "$run"/logs/*.log 2>/dev/null | tail -30; exit 1; }
grep -q '"DatabaseProvider"' "$run/CommandXSettings.json" 2>/dev/null || fail "CommandXSettings.json not written"
grep -q "window.authorizationHeader = 'Authorization';" "$run/wwwroot/configuration.js" || fail "configuration.js not written"
grep -Eq 'configuration\.js\?v=[0-9]{6,}' "$run/wwwroot/index.html" || fail "index.html not updated"
grep -q '"UseOAuthOnlyAuthentication": true' "$run/CommandXSettings.json" && grep -q '"Authority": "https://login.example"' "$run/CommandXSettings.json" || fail "saved settings not kept"
ln -s "$here/../MiviZo/MiviZo.csproj" "$run/MiviZo.csproj"
dotnet msbuild "$run/MiviZo.csproj" -getItem:None | grep >/dev/null '"Identity": ".well-known/security.txt"' || fail ".well-known not copied by the server's build"
echo "configurator smoke test passed: form opened, settings (kept), configuration and security files written ($run/screenshot.png)"
