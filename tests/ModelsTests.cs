/*
 * Tests StarSystem, Journal and Scan. NewScan builds a scan whose body has only a name, a class
 * and a mass, which default to Planet_RockyBody and 1. The class derives from
 * WorkingDirectoryTests because Journal.HandleScanEvent writes Journal.json, which Dispose then
 * deletes.
 */
using System.Text.Json;
using Void_Buddy.Internals;
using Void_Buddy.Models;
using Xunit;

namespace Tests;

public class ModelsTests : WorkingDirectoryTests
{
    private static Scan NewScan(string _name, Body.ClassTypes _class = Body.ClassTypes.Planet_RockyBody, double _mass = 1)
    {
        return new Scan { Body = new Body { Name = _name, Class = _class, Mass = _mass } };
    }

    [Fact]
    public void ProcessScan_KeepsFirstScanInFSS_MovesSecondToDSS_IgnoresThird()
    {
        StarSystem system = new();
        Scan first = NewScan("A 1");

        // Each call builds a new Body, yet the second "A 1" is recognised. It moves the first body
        // object from FSSBodies to DSSBodies, and a third scan changes nothing.
        system.ProcessScan(first);
        Assert.Same(first.Body, Assert.Single(system.FSSBodies));
        Assert.Empty(system.DSSBodies);

        system.ProcessScan(NewScan("A 1"));
        Assert.Empty(system.FSSBodies);
        Assert.Same(first.Body, Assert.Single(system.DSSBodies));
        Assert.True(system.IsDSSBody(first.Body));
        Assert.False(system.IsFSSBody(first.Body));

        system.ProcessScan(NewScan("A 1"));
        Assert.Empty(system.FSSBodies);
        Assert.Single(system.DSSBodies);
    }

    [Fact]
    public void Journal_HandleScanEvent_UpdatesItsClassRecordAndWritesTheFile()
    {
        Journal journal = new();

        journal.HandleScanEvent(NewScan("Small", _mass: 2));
        journal.HandleScanEvent(NewScan("Large", _mass: 6));
        journal.HandleScanEvent(NewScan("Star", Body.ClassTypes.Star_K, 1));

        Journal_BodyRecord record = journal.BodyRecords.Single(x => x.BodyClass == Body.ClassTypes.Planet_RockyBody);
        Assert.Equal(3, journal.TotalScanCount);
        Assert.Equal(2, record.ScanCount);
        // The two rocky bodies of mass 2 and 6 average (2 + 6) / 2 = 4. The star adds to
        // TotalScanCount but not to this record.
        Assert.Equal(4, record.MassAvg);
        Assert.Equal((2, "Small"), (record.MassMin, record.MassMinBodyName));
        Assert.Equal((6, "Large"), (record.MassMax, record.MassMaxBodyName));

        using JsonDocument written = JsonDocument.Parse(File.ReadAllText(InWorkingDirectory("Journal.json")));
        Assert.Equal(3, written.RootElement.GetProperty("TotalScanCount").GetInt32());
    }

    [Fact]
    public void CalculateBodyValues_AddsTerraformValueAndMapsOnlyPlanets()
    {
        // Constructing Data loads the shipped tables that CalculateBodyValues reads.
        new Data();
        BodyParameters highMetal = Data.BodyParameters.Single(x => x.ClassString == "High metal content body");
        BodyParameters star = Data.BodyParameters.Single(x => x.ClassString == "K");

        Scan terraformable = new() { Body = new Body { IsPlanet = true, ClassString = highMetal.ClassString, TerraformState = Body.TerraformStates.Terraformable } };
        terraformable.CalculateBodyValues();
        Assert.Equal(highMetal.BaseValue + highMetal.TerraformValue, terraformable.Value_FSS);
        // The arithmetic is integer, so a Value_FSS of 1000 would give 1000 * 10 / 3 = 3333.
        Assert.Equal(terraformable.Value_FSS * 10 / 3, terraformable.Value_FSS_DSS);

        Scan terraformed = new() { Body = new Body { IsPlanet = true, ClassString = highMetal.ClassString, TerraformState = Body.TerraformStates.Terraformed } };
        terraformed.CalculateBodyValues();
        // Only Terraformable earns TerraformValue, so an already terraformed body gets just the
        // base value.
        Assert.Equal(highMetal.BaseValue, terraformed.Value_FSS);

        Scan starScan = new() { Body = new Body { IsStar = true, ClassString = star.ClassString } };
        starScan.CalculateBodyValues();
        Assert.Equal(star.BaseValue, starScan.Value_FSS);
        // A star isn't mapped, so both values equal its base value.
        Assert.Equal(star.BaseValue, starScan.Value_FSS_DSS);

        // Setting only Class finds no row, because the lookup goes by ClassString, so both values
        // are 0.
        Scan unknown = new() { Body = new Body { IsPlanet = true, Class = Body.ClassTypes.Other } };
        unknown.CalculateBodyValues();
        Assert.Equal((0, 0), (unknown.Value_FSS, unknown.Value_FSS_DSS));
    }
}
