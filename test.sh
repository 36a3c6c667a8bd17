#!/usr/bin/env bash
# Builds the control, starts the example site (start.sh) and runs the tests against it and its
# database, with headless Chromium for the browser test.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v chromium >/dev/null; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq chromium
fi
./start.sh
dotnet test tests/LanraVexGallery.Tests -nologo
