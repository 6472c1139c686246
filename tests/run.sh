#!/usr/bin/env bash
# Builds seletor and runs the built seletor.exe on request files, as a user does.
# Needs an X display (xvfb-run -a), xdotool, Mono and root to install the browser stand-in.
cd "$(dirname "$0")/.." || exit 1
dotnet build -nologo -v q || exit 1
sh stubs/install.sh || exit 1
exe=bin/Debug/net48/seletor.exe
chrome="/Program Files (x86)/Google/Chrome/Application/chrome.exe.args"
ie="/Program Files/Internet Explorer/iexplore.exe.args"
req=$(mktemp -d)/request
passed=0 failed=0
check() {
  if [ "$2" = "$3" ]; then passed=$((passed + 1)); else failed=$((failed + 1)); printf 'FAIL %s:\n[%s]\nexpected:\n[%s]\n' "$1" "$2" "$3"; fi
}
# Runs seletor with its arguments; prints "box" for a message box it shows (closed with Return),
# then how seletor ended, whether the request file is left and which stand-in got arguments.
run() {
  rm -f "$chrome" "$ie"
  mono "$exe" "$@" & pid=$!
  box=
  for i in $(seq 75); do
    kill -0 $pid 2>/dev/null || break
    xdotool search --name '^OK$' windowfocus --sync key Return >/dev/null 2>&1 && box=box
    sleep 0.2
  done
  [ -n "$box" ] && echo box
  kill $pid 2>/dev/null && echo "still running"
  wait $pid; echo "exit $?"
  [ -e "$req" ] && echo "request file left"
  for i in $(seq 25); do [ -e "$chrome" ] || [ -e "$ie" ] && break; sleep 0.2; done
  sleep 0.2; [ -e "$chrome" ] && { echo chrome:; cat "$chrome"; }
  [ -e "$ie" ] && { echo ie:; cat "$ie"; }
}
request() { printf '%s' "$1" > "$req"; run "$req"; }

check "chrome opens the address" "$(request 'chrome:http://example.com/')" $'exit 0\nchrome:\n--\nhttp://example.com/'
check "ie opens the address" "$(request 'ie:http://example.com/')" $'exit 0\nie:\nhttp://example.com/'
check "address after the first colon, trimmed, one argument" "$(request $'chrome: http://h:8/a b"c\\ \r\n')" \
  $'exit 0\nchrome:\n--\nhttp://h:8/a b"c\\'
check "other request: message box" "$(request 'Chrome:http://example.com/')" $'box\nexit 0'
check "missing request file: message box" "$(run "$req.none")" $'box\nexit 0'
check "no argument does nothing" "$(run)" 'exit 0'

echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
