#!/bin/bash
# Installs and starts what the tests need, then builds and runs every test.
set -e
cd "$(dirname "$0")/.."
bash scripts/setup.sh
export MONO_IOMAP=all
timeout 2400 xvfb-run -a dotnet test Backend.sln
