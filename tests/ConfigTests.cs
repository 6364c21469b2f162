/*
 * Checks that GameLvConfig and UpLVConfig build rows from string tables via resetData and return
 * them through GetInfo, keyed by each row's first column. The level rows show semicolon-separated
 * cells becoming int arrays. They also show an empty or non-numeric list cell becoming { 0 }, and
 * an unknown id throwing KeyNotFoundException. The upgrade table is parsed under a culture whose
 * decimal separator is a comma, so "0.25" must still read as a quarter.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

// Job 21: config tables filled through resetData and read with GetInfo.
public class ConfigTests
{
    [Fact]
    public void ResetDataFillsTablesThatGetInfoReadsById()
    {
        var levels = ScriptableObject.CreateInstance<GameLvConfig>();
        levels.resetData(new List<List<string>>
        {
            new List<string> { "3", "2", "8", "10;20", "15", "2;5;6", "60;90;120" },
            new List<string> { "7", "1", "6", "12", "0", "", "x" },
        });
        var lv = levels.GetInfo(3);
        // Row 3 maps as id, LvNum 2, ShapeId 8, LvFloor "10;20", HeiSei 15, Enemys and CDtime.
        Assert.Equal((2, 8, 15), (lv.LvNum, lv.ShapeId, lv.HeiSei));
        Assert.Equal(new[] { 10, 20 }, lv.LvFloor);
        Assert.Equal(new[] { 2, 5, 6 }, lv.Enemys);
        Assert.Equal(new[] { 60, 90, 120 }, lv.CDtime);
        Assert.Equal(new[] { 0 }, levels.GetInfo(7).Enemys);
        Assert.Equal(new[] { 0 }, levels.GetInfo(7).CDtime);
        Assert.Throws<KeyNotFoundException>(() => levels.GetInfo(4));

        // The table's dot decimals read the same on a device whose culture writes a comma.
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        (comma.NumberFormat.NumberDecimalSeparator, comma.NumberFormat.NumberGroupSeparator) = (",", ".");
        // Saved so the comma culture applies only while resetData parses.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = comma;
        var ups = ScriptableObject.CreateInstance<UpLVConfig>();
        ups.resetData(new List<List<string>>
        {
            new List<string> { "0", "1", "100", "1", "0.5", "1", "150" },
            new List<string> { "1", "2", "200", "2", "0.25", "3", "250" },
        });
        CultureInfo.CurrentCulture = culture;
        var up = ups.GetInfo(1);
        Assert.Equal((2, 200, 3, 250), (up.FireValue, up.FirePrice, up.RateNum, up.RatePrice));
        // 0.25 is exact in binary, so an exact float comparison is sound here.
        Assert.Equal(0.25f, up.RateCD);
        Assert.Throws<KeyNotFoundException>(() => ups.GetInfo(2));
    }
}
