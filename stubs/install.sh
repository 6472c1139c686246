#!/bin/sh
# Copies the browser stand-in to the paths in src/Program.cs, as Mono looks them up (needs root).
set -e
for f in "/Program Files (x86)/Google/Chrome/Application/chrome.exe" "/Program Files/Internet Explorer/iexplore.exe"; do
  mkdir -p "$(dirname "$f")"
  cp "$(dirname "$0")/browser.sh" "$f"
  chmod 755 "$f"
done
