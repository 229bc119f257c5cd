using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The static data: the shipped tables and scripts, and the rules the data rests on, as
/// CoreStaticDataManager and LuaFormulae read them (a downloaded copy before the shipped one).
/// </summary>
public class StaticDataTests
{
    [Fact]
    public void TheShippedTablesAndScriptsBuildTheStaticData()
    {
        CoreStaticDataManager data = CoreStaticDataManager.instance;

        Assert.Equal("card_1001", data.m_dicCards[1001].m_szCardName);
        Assert.Equal(ArmType.eArmyType_Cavalry, data.m_dicCards[1001].m_eArmType);
        Assert.True(data.m_dicSkills.ContainsKey(data.m_dicCards[1001].m_dwUniqueSkillID));
        Assert.NotEmpty(data.m_marketList);
        Assert.Equal(1500u, LuaFormulae.instance.CalcCardBaseLvHpValue(1200, 60, 6));
    }

    /// <summary>Runs with a downloaded copy of one table or script in place of the shipped one.</summary>
    private static void WithDownloaded(string szName, string szText, Action act)
    {
        string szPath = Path.Combine(Application.persistentDataPath, CryptographyManager.instance.GetStringMd5(szName));
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(szPath, szText);
        try
        {
            act();
        }
        finally
        {
            File.Delete(szPath);
        }
    }

    private static object InitCards()
    {
        MethodInfo init = typeof(CoreStaticDataManager).GetMethod("InitStaticCardInfo", BindingFlags.Instance | BindingFlags.NonPublic);
        try
        {
            return init.Invoke(CoreStaticDataManager.instance, null);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }

    [Fact]
    public void RowsWithTooFewCellsRepeatedIdsAndMissingFunctionsAreRefused()
    {
        // The shipped data is built first: built from a downloaded copy, the singleton would keep
        // that copy's one card for the rest of the run.
        Assert.True(CoreStaticDataManager.instance.m_dicCards.Count > 1);
        string szRow = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources/Txt/CardInfo.txt"))[0];

        WithDownloaded("CardInfo", szRow + "\r\n\r\n", () => Assert.Single((System.Collections.IDictionary)InitCards()));
        Assert.ThrowsAny<Exception>(() => new StaticCardInfo(new DataTable(szRow.Substring(0, szRow.LastIndexOf('\t')))[0]));
        WithDownloaded("CardInfo", szRow + "\n" + szRow + "\n", () => Assert.Throws<ArgumentException>(() => InitCards()));
        WithDownloaded("Formula", "function strengthReply() return 1 end", () =>
        {
            LuaFormulae lua = new LuaFormulae();
            Assert.Equal(1u, lua.StrengthReply());
            Assert.ThrowsAny<Exception>(() => lua.CalcCardBaseLvHpValue(1200, 60, 6));
        });
    }
}
