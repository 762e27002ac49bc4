#!/usr/bin/env bash
# Builds the stand-ins and fetches the NuGet packages into src/Bin, the npm client libraries into src/Scripts.
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p src/Bin
for project in stubs/Ajax/Ajax.csproj stubs/ApplicationBlocks/ApplicationBlocks.csproj stubs/CrystalDecisions/CrystalDecisions.csproj build/packages.csproj; do
    dotnet build -nologo -v q -c Release -o src/Bin "$project"
done
rm -f src/Bin/packages.dll src/Bin/*.pdb
dotnet build -nologo -v q -c Release -o stubs/SqlServer/bin/out stubs/SqlServer/SqlServer.csproj
(cd build && npm install --no-audit --no-fund --silent)
cp build/node_modules/jquery/dist/jquery.min.js build/node_modules/jquery.cookie/jquery.cookie.js src/Scripts/
cp build/node_modules/angular/angular.min.js build/node_modules/angular-resource/angular-resource.min.js src/Scripts/
mkdir -p src/Academics/ChartSample
cp build/node_modules/chart.js/dist/Chart.min.js build/node_modules/chart.js/dist/Chart.min.css build/node_modules/d3/dist/d3.min.js src/Academics/ChartSample/
