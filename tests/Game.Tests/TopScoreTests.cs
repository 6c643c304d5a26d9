/*
 * Checks the local top score file through the XMLScript singleton. The test makes the file, writes
 * scores and reloads to see which row is kept.
 */
using System;
using System.IO;
using Xunit;

// The local top score file. XMLScript is a process-wide singleton, so this is its one test.
public class TopScoreTests
{
    [Fact]
    public void FirstRunCreatesTheFileAndATieOrBetterScoreReplacesTheRow()
    {
        string dataPath = Directory.CreateTempSubdirectory("topscore").FullName;
        // The data path has to be set before getInstance, because the first call creates the file
        // under it.
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);

        XMLScript xml = XMLScript.getInstance();
        Assert.True(File.Exists(Path.Combine(dataPath, "XML", "TopScore.xml")));
        Assert.Equal(0, xml.m_RankDataDic[1].m_ScoreV);

        xml.SetRankData(120, "pilot", 2, 1, 0.5f);
        // A lower score leaves row 1 as it is.
        xml.SetRankData(80, "lower", 3, 0, 1f);
        xml.LoadXML();
        Assert.Equal("pilot", xml.m_RankDataDic[1].m_NameV);
        Assert.Equal(120, xml.m_RankDataDic[1].m_ScoreV);

        // An equal score replaces the row.
        xml.SetRankData(120, "tie", 4, 0, 1f);
        xml.LoadXML();
        Assert.Equal("tie", xml.m_RankDataDic[1].m_NameV);
    }
}
