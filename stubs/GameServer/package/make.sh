#!/usr/bin/env bash
# Packs Android/ (placeholder bundles and Unity's text manifest) into the version package that Core.Versionor downloads.
set -e; cd "$(dirname "$0")/Android"; rm -f ../../www/Android20170711.zip; zip -qrX -D ../../www/Android20170711.zip .
