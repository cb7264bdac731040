#!/usr/bin/env bash
# bash start.sh server|desktop|stop: starts the Time Server (behind the licence check, through its test host) with the
# SQL Server and SMTP stand-ins and writes the settings (start.settings); starts the desktop program; ends what
# "server" started. Ports and folders: README; each is taken from its environment variable when set.
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
export PELSQL_PORT=${PELSQL_PORT:-14330} PELSQL_DATA=${PELSQL_DATA:-/tmp/pel/sql}
export PELMEVIA_SMTP_PORT=${PELMEVIA_SMTP_PORT:-2525} PELMEVIA_SMTP_DIR=${PELMEVIA_SMTP_DIR:-/tmp/pel/mail}
export PELMEVIA_CLOCKS_ROOT=${PELMEVIA_CLOCKS_ROOT:-/tmp/pel/clocks} PELRINEX_PORT=${PELRINEX_PORT:-10002}
sqlcmd="dotnet bin/SqlServer/SqlServer.dll sqlcmd -S 127.0.0.1,$PELSQL_PORT"

# waits until 127.0.0.1:$1 listens; stops when the program started last has ended (its output: $2)
wait_port() {
  until (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null; do
    kill -0 $! 2>/dev/null || { cat "$2"; exit 1; }
    sleep 1
  done
}

case "$1" in
server)
  mkdir -p "$PELSQL_DATA" "$PELMEVIA_SMTP_DIR" "$PELMEVIA_CLOCKS_ROOT"
  set -m    # each program in a process group of its own, saved in bin/start.pids for "stop"
  dotnet bin/SqlServer/SqlServer.dll > bin/SqlServer.out 2>&1 &
  ps -o pgid= $! > bin/start.pids
  wait_port $PELSQL_PORT bin/SqlServer.out
  if [ ! -f "$PELSQL_DATA/cyvavik.db" ]; then
    $sqlcmd -Q "CREATE DATABASE CyvaVik" && $sqlcmd -d CyvaVik -b -i PelriNex/Database/CyvaVik.sql > /dev/null ||
      { rm -f "$PELSQL_DATA/cyvavik.db"; exit 1; }
  fi
  dotnet bin/Smtp/Smtp.dll > bin/Smtp.out 2>&1 &
  ps -o pgid= $! >> bin/start.pids
  csharp -r:bin/PelmeviaCommon.dll > /dev/null <<'CS'
    using System.IO;
    using Pelmevia.Utility;
    string sKey = "";
    foreach (string sLine in File.ReadAllLines("start.settings")) {
        string s = Environment.ExpandEnvironmentVariables(sLine);
        int i = s.IndexOf('='), n;
        if (s.StartsWith("[")) sKey = s.Trim('[', ']');
        if (s.StartsWith("[") || s.StartsWith(";") || i < 1) continue;
        string sSub = sKey.Substring(sKey.IndexOf('\\') + 1), sName = s.Substring(0, i), sValue = s.Substring(i + 1);
        bool bUser = sKey.StartsWith("HKEY_CURRENT_USER\\"), bNumber = int.TryParse(sValue, out n);
        if (bUser && bNumber) WaspRegistry.SetCurrentUserRegistryValue(sSub, sName, n);
        else if (bUser) WaspRegistry.SetCurrentUserRegistryValue(sSub, sName, sValue);
        else if (bNumber) WaspRegistry.SetRegistryValue(sSub, sName, n);
        else WaspRegistry.SetRegistryValue(sSub, sName, sValue);
    }
CS
  # the host runs until its input ends ("stop" ends both)
  sleep infinity 2> /dev/null | (cd bin && exec mono PelriNexHost.exe) > bin/PelriNexHost.out 2>&1 &
  ps -o pgid= $! >> bin/start.pids
  wait_port $PELRINEX_PORT bin/PelriNexHost.out
  echo "Time Server on 127.0.0.1:$PELRINEX_PORT, SQL Server stand-in on 127.0.0.1:$PELSQL_PORT (data $PELSQL_DATA),"
  echo "SMTP stand-in on 127.0.0.1:$PELMEVIA_SMTP_PORT; mails in $PELMEVIA_SMTP_DIR, clocks in $PELMEVIA_CLOCKS_ROOT;"
  echo "logs: bin/WaspTimeServer.log and bin/*.out. Next: bash start.sh desktop; bash start.sh stop"
  ;;
desktop)
  export PATH="$PWD/bin/SqlServer:$PATH"    # sqlcmd, which Database Restore runs the upgrade script with
  cd bin
  if [ -n "$DISPLAY" ]; then exec mono Pelmevia.exe; else exec xvfb-run -a mono Pelmevia.exe; fi
  ;;
stop)
  kill -- $(sed 's/^ */-/' bin/start.pids) || true
  rm bin/start.pids
  ;;
*)
  echo "usage: bash start.sh server|desktop|stop"; exit 2
  ;;
esac
