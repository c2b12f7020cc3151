#!/usr/bin/env bash
# Starts gCalendarSync on this machine with its stand-ins (see README): builds if needed, starts
# the stand-in Google Calendar server, writes the stand-in sign-in token if none is stored,
# points the program at the server and the Outlook stand-in at its store file, gives it a
# display with a tray when there is none, and stops what it started when the program exits.
set -u
root=$(cd "$(dirname "$0")/.." && pwd)
port=50080
exe=$root/src/bin/Debug/net48/gCalendarSync.exe
server=$root/stubs/CalendarServer/bin/Debug/net48/CalendarServer.exe
if [ ! -f "$exe" ] || [ ! -f "$server" ]; then
  dotnet build "$root/gCalendarSync.slnx" -v q -nologo || exit 1
fi
pids=()
trap 'kill "${pids[@]}" 2>/dev/null' EXIT
trap 'exit 1' INT TERM
state=${XDG_DATA_HOME:-$HOME/.local/share}/CalendarServer
mkdir -p "$state"
mono "$server" $port 1.0.0 "$state/calendars.json" & pids+=($!)
until (exec 3<>/dev/tcp/localhost/$port) 2>/dev/null; do sleep 0.2; done

# Sign-in stand-in: a token that never goes stale, for the user "user" of Google.Authorize.
store=${XDG_DATA_HOME:-$HOME/.local/share}/google-filedatastore/gCalendarSync
token=$store/Google.Apis.Auth.OAuth2.Responses.TokenResponse-user
if [ ! -f "$token" ]; then
  mkdir -p "$store"
  echo '{"access_token":"stand-in-token","token_type":"Bearer","refresh_token":"stand-in-refresh","expires_in":3153600000,"IssuedUtc":"2020-01-01T00:00:00Z"}' > "$token"
fi

export GOOGLE_CALENDAR_BASE_URI=http://localhost:$port/calendar/v3/
export OUTLOOK_STUB_STORE=${OUTLOOK_STUB_STORE:-$HOME/.local/share/OutlookStub/store.xml}
export MONO_IOMAP=all
if [ -z "${DISPLAY:-}" ]; then
  Xvfb -displayfd 3 -noreset 3>"$root/.display" & pids+=($!)
  until [ -s "$root/.display" ]; do sleep 0.2; done
  export DISPLAY=:$(cat "$root/.display")
  rm -f "$root/.display"
  trayer --expand true --widthtype request & pids+=($!)
fi
mono "$exe" & pids+=($!)
wait $!
