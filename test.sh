#!/bin/sh
# Compila todos los proyectos de la solucion (ejemplos incluidos) y corre todas las pruebas bajo Mono.
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build SymeNix.slnx
dotnet test SymeNix.slnx --no-build
