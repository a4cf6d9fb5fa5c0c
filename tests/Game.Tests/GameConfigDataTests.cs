/*
 * Checks how GameConfigData parses tab-separated text: the first line names the columns, the
 * second is skipped, and each later line becomes a dictionary keyed by column name.
 */
using System.Collections.Generic;
using Xunit;

public class GameConfigDataTests
{
    [Fact]
    public void HeaderNamesColumnsAndSecondRowIsSkipped()
    {
        GameConfigData data = new GameConfigData("Id\tName\nnote\tnote\n1\ta\n2\tb\n", "t.txt");
        Assert.Equal(2, data.getLines().Count);
        Assert.Equal("a", data.getLine(0)["Name"]);
        // Only rows 0 and 1 exist, so index 2 gives null rather than throwing.
        Assert.Null(data.getLine(2));
    }

    [Fact]
    public void CrlfLinesAreTrimmed()
    {
        GameConfigData data = new GameConfigData("Id\tName\r\nnote\tnote\r\n1\ta\r\n", "t.txt");
        Assert.Equal("a", data.getLine(0)["Name"]);
    }

    [Fact]
    public void RowWithWrongColumnCountEndsTheTable()
    {
        GameConfigData data = new GameConfigData("Id\tName\nnote\tnote\n1\ta\n2\n3\tc\n", "t.txt");
        // The one-column row "2" stops parsing, so the well-formed row 3 after it is not read
        // either.
        Assert.Single(data.getLines());
    }

    [Fact]
    public void FindOneMatchesExactlyAndFindAllEveryRow()
    {
        GameConfigData data = new GameConfigData("Id\tType\nnote\tnote\n1\tx\n2\ty\n3\tx\n", "t.txt");
        Assert.Equal("2", data.findOne(new Dictionary<string, string> { { "Type", "y" } })["Id"]);
        // Matching is case-sensitive: "X" finds nothing, though two rows hold "x".
        Assert.Null(data.findOne(new Dictionary<string, string> { { "Type", "X" } }));
        Assert.Equal(2, data.findAll(new Dictionary<string, string> { { "Type", "x" } }).Count);
    }
}
