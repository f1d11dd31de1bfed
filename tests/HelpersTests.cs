/*
 * Tests the two string scanners that read a journal entry. FindPropertyInEntry returns a scalar's
 * text without its quotes, and FindJsonPropertyInEntry returns an array property together with its
 * key. Names are passed in lower case while the entry uses mixed case, so both match
 * case-insensitively, and a property that is absent gives an empty string.
 */
using Void_Buddy.Internals;
using Xunit;

namespace Tests;

public class HelpersTests
{
    private const string Entry = "{ \"timestamp\":\"2026-12-14T01:16:54Z\", \"event\":\"Scan\", \"ScanType\":\"Detailed\", \"BodyName\":\"Stand-in System A 1\", \"BodyID\":1, \"PlanetClass\":\"Rocky body\", \"MassEM\":0.05, \"Landable\":true, \"WasFootfalled\":false }";

    [Fact]
    public void FindPropertyInEntry_ReadsMiddleAndLastPropertiesAndMissesAbsentOnes()
    {
        Assert.Equal("2026-12-14T01:16:54Z", Helpers.FindPropertyInEntry(Entry, "timestamp"));
        Assert.Equal("Stand-in System A 1", Helpers.FindPropertyInEntry(Entry, "bodyname"));
        Assert.Equal("0.05", Helpers.FindPropertyInEntry(Entry, "massem"));
        // The last property, followed by " }" with no comma, is still read whole.
        Assert.Equal("false", Helpers.FindPropertyInEntry(Entry, "wasfootfalled"));
        Assert.Equal(string.Empty, Helpers.FindPropertyInEntry(Entry, "startype"));
    }

    [Fact]
    public void FindJsonPropertyInEntry_ReadsMiddleAndLastArraysAndMissesNamesOutsideAnArrayKey()
    {
        const string rings = "\"Rings\":[ { \"Name\":\"A 1 A Ring\" } ]";

        Assert.Equal(rings, Helpers.FindJsonPropertyInEntry("{ \"event\":\"Scan\", " + rings + ", \"WasMapped\":false }", "rings"));
        Assert.Equal(rings, Helpers.FindJsonPropertyInEntry("{ \"event\":\"Scan\", " + rings + " }", "rings"));
        // Here "Rings" appears only inside another property's value, so it isn't matched as a key.
        Assert.Equal(string.Empty, Helpers.FindJsonPropertyInEntry("{ \"event\":\"Scan\", \"BodyName\":\"Rings Test\" }", "rings"));
    }
}
