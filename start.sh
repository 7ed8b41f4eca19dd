#!/bin/sh
# Starts a module in the SDK host stand-in (stubs/SDKHost) on the sample device:
#   ./start.sh <Namespace.Class> [init string] [--device <folder>] [--bus HART|PROFIBUS] [--lang en|de] [--module-id <id>] [--offline]
#   ./start.sh --register <assembly>
# Build first (dotnet build). Without a display the host runs under xvfb-run.
# Lines "set VAR VALUE" on standard input change the device while the module runs.
here=$(cd "$(dirname "$0")" && pwd)
export MONO_IOMAP=all
if [ -z "$DISPLAY" ] && command -v xvfb-run >/dev/null 2>&1; then
	exec xvfb-run -a mono "$here/bin/SDKHost.exe" "$@"
fi
exec mono "$here/bin/SDKHost.exe" "$@"
