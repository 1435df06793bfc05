#!/usr/bin/env bash
# Builds, starts the stand-in servers, and runs one program under Mono with what it needs from
# stubs/ beside it: bash stubs/run.sh splash | feedback
set -e
cd "$(dirname "$0")/.."
case "$1" in
  splash) folder=SplashUpdater/bin/Debug/net48 program=SplashUpdater.exe ;;
  feedback) folder=example/FeedBackExample/bin/Debug/net48 program=FeedBackExample.exe ;;
  *) echo "usage: bash stubs/run.sh splash|feedback" >&2; exit 2 ;;
esac
dotnet build MediaCenter.slnx -v q -nologo
bash stubs/servers/start.sh
if [ "$1" = splash ]; then
  # The main program's stand-in beside the splash, and the shipped version, so the update runs.
  cp stubs/DreamStream/bin/Debug/net48/DreamStream.exe SplashUpdater/LiveUpdate.ini "$folder/"
fi
cd "$folder"
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then mono "$program"; else xvfb-run -a mono "$program"; fi
