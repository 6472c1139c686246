#!/bin/sh
# Stand-in for the browser (Chrome or Internet Explorer), a host program these machines lack.
# It opens nothing: it records the arguments it was started with, one a line, in "$0.args".
printf '%s\n' "$@" > "$0.args"
