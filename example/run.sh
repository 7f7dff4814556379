#!/usr/bin/env bash
# Starts the content server (pyftpdlib on 127.0.0.1, serving example/content with the user and
# password of Globals), runs the app with the arguments given, and stops the server at the end.
set -e
here=$(cd "$(dirname "$0")" && pwd)
port=2121
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p $port -d "$here/content" -u content -P content >/dev/null 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 50); do
    (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break
    sleep 0.1
done
dotnet run --project "$here/Example.csproj" -- "$@"
