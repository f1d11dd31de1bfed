# Stand-in for the game, not part of the program: it appends journal entries, one at a time, to
# the newest Journal.*.log in stubs/journal, in the game's one-line format, as the game would while
# the player jumps into a system and scans it. Point the program at stubs/journal first.
# Usage: pwsh stubs/play-journal.ps1 [-Pause seconds]
param([int]$Pause = 3)

$log = Get-ChildItem (Join-Path $PSScriptRoot 'journal') -Filter 'Journal.*.log' | Sort-Object LastWriteTime | Select-Object -Last 1

# A jump; a star; a rocky body worth little and a terraformable high metal content body; a water
# world worth more than the scan log's minimum; the rocky body and the water world scanned again
# (mapped); then two organic scans.
$entries = @(
    '"event":"FSDJump", "StarSystem":"Stand-in System", "SystemAddress":1234567890, "StarPos":[0.0,0.0,0.0], "JumpDist":12.3, "FuelUsed":1.2, "FuelLevel":30.0',
    '"event":"Scan", "ScanType":"AutoScan", "BodyName":"Stand-in System A", "BodyID":0, "StarSystem":"Stand-in System", "SystemAddress":1234567890, "DistanceFromArrivalLS":0.0, "StarType":"K", "Subclass":5, "StellarMass":0.78, "SurfaceTemperature":4500.0, "WasDiscovered":true, "WasMapped":false',
    '"event":"Scan", "ScanType":"Detailed", "BodyName":"Stand-in System A 1", "BodyID":1, "StarSystem":"Stand-in System", "SystemAddress":1234567890, "DistanceFromArrivalLS":120.5, "TerraformState":"", "PlanetClass":"Rocky body", "MassEM":0.05, "SurfaceGravity":2.1, "SurfaceTemperature":180.0, "Landable":true, "WasDiscovered":false, "WasMapped":false, "WasFootfalled":false',
    '"event":"Scan", "ScanType":"Detailed", "BodyName":"Stand-in System A 2", "BodyID":2, "StarSystem":"Stand-in System", "SystemAddress":1234567890, "DistanceFromArrivalLS":480.2, "TerraformState":"Terraformable", "PlanetClass":"High metal content body", "MassEM":0.42, "SurfaceGravity":8.1, "SurfaceTemperature":280.0, "Landable":true, "WasDiscovered":false, "WasMapped":false, "WasFootfalled":false',
    '"event":"Scan", "ScanType":"Detailed", "BodyName":"Stand-in System A 3", "BodyID":3, "StarSystem":"Stand-in System", "SystemAddress":1234567890, "DistanceFromArrivalLS":910.7, "TerraformState":"", "PlanetClass":"Water world", "MassEM":1.3, "SurfaceGravity":10.4, "SurfaceTemperature":300.0, "Landable":false, "WasDiscovered":true, "WasMapped":false',
    '"event":"Scan", "ScanType":"Detailed", "BodyName":"Stand-in System A 1", "BodyID":1, "StarSystem":"Stand-in System", "SystemAddress":1234567890, "DistanceFromArrivalLS":120.5, "TerraformState":"", "PlanetClass":"Rocky body", "MassEM":0.05, "SurfaceGravity":2.1, "SurfaceTemperature":180.0, "Landable":true, "WasDiscovered":false, "WasMapped":true, "WasFootfalled":false',
    '"event":"Scan", "ScanType":"Detailed", "BodyName":"Stand-in System A 3", "BodyID":3, "StarSystem":"Stand-in System", "SystemAddress":1234567890, "DistanceFromArrivalLS":910.7, "TerraformState":"", "PlanetClass":"Water world", "MassEM":1.3, "SurfaceGravity":10.4, "SurfaceTemperature":300.0, "Landable":false, "WasDiscovered":true, "WasMapped":true',
    '"event":"ScanOrganic", "ScanType":"Log", "Genus":"$Codex_Ent_Bacterial_Genus_Name;", "Genus_Localised":"Bacterium", "Species":"$Codex_Ent_Bacterial_01_Name;", "Species_Localised":"Bacterium Aurasus", "Variant":"$Codex_Ent_Bacterial_01_A_Name;", "Variant_Localised":"Bacterium Aurasus - Teal", "WasLogged":false, "SystemAddress":1234567890, "Body":2',
    '"event":"ScanOrganic", "ScanType":"Log", "Genus":"$Codex_Ent_Stratum_Genus_Name;", "Genus_Localised":"Stratum", "Species":"$Codex_Ent_Stratum_07_Name;", "Species_Localised":"Stratum Tectonicas", "Variant":"$Codex_Ent_Stratum_07_A_Name;", "Variant_Localised":"Stratum Tectonicas - Green", "WasLogged":false, "SystemAddress":1234567890, "Body":2'
)

foreach ($entry in $entries) {
    $timestamp = (Get-Date).ToUniversalTime().ToString('yyyy-MM-ddTHH:mm:ssZ')
    Add-Content -Path $log.FullName -Value ('{ "timestamp":"' + $timestamp + '", ' + $entry + ' }')
    Write-Host "Appended: $entry"
    Start-Sleep -Seconds $Pause
}
