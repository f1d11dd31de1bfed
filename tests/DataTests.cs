using Void_Buddy.Internals;
using Void_Buddy.Models;
using Xunit;

namespace Tests;

public class DataTests
{
    public DataTests()
    {
        // Main loads the tables the same way, from Resources/ in the working directory.
        new Data();
    }

    [Fact]
    public void ShippedTables_LoadEveryRow()
    {
        Assert.Equal(File.ReadAllLines(Path.Combine("Resources", "BodyParameters.csv")).Length - 1, Data.BodyParameters.Count);
        Assert.Equal(File.ReadAllLines(Path.Combine("Resources", "ExobiologyParameters.csv")).Length - 1, Data.ExobiologyParameters.Count);

        // CalculateBodyValues finds a row by its class string, so none may repeat.
        Assert.Equal(Data.BodyParameters.Count, Data.BodyParameters.Select(x => x.ClassString.ToLower()).Distinct().Count());
        Assert.All(Data.BodyParameters, x => Assert.True(Enum.IsDefined(x.Class) && x.Class > Body.ClassTypes.Other && x.BaseValue > 0));
        Assert.All(Data.ExobiologyParameters, x => Assert.True(Enum.IsDefined(x.Species) && x.Species > Exobiology.SpeciesTypes.Other && x.Value > 0));
    }

    [Fact]
    public void StarTypeAndPlanetClass_FindTheirClassAsBuddyLooksThemUp()
    {
        // Buddy lowers the journal's value and compares it with the lowered class string.
        Body.ClassTypes ClassOf(string _journalValue) => Data.BodyParameters.Single(x => x.ClassString.ToLower() == _journalValue.ToLower()).Class;

        Assert.Equal(Body.ClassTypes.Star_WhiteDrawf, ClassOf("DAV"));
        Assert.Equal(Body.ClassTypes.Star_M, ClassOf("M_RedSuperGiant"));
        Assert.Equal(Body.ClassTypes.Planet_Class3GasGiant, ClassOf("Sudarsky class III gas giant"));
    }

    [Fact]
    public void Species_FindsItsGenusAndValueAsBuddyLooksItUp()
    {
        // Buddy matches the journal's Species_Localised exactly.
        ExobiologyParameters species = Data.ExobiologyParameters.Single(x => x.SpeciesString == "Stratum Tectonicas");

        Assert.Equal(Exobiology.SpeciesTypes.Stratum, species.Species);
        Assert.Equal(19010800, species.Value);
    }
}
