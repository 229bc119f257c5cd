using System;
using System.Collections.Generic;
using Xunit;

public class CardTests
{
    private static CARDSLOTEX CardSlot(uint dwCode, uint dwExp, byte byIntensify, ushort wHPAppend)
    {
        var bytes = new List<byte>();
        bytes.AddRange(BitConverter.GetBytes((ushort)3));          // bag position
        bytes.AddRange(BitConverter.GetBytes(77L));                // serial
        bytes.AddRange(BitConverter.GetBytes(dwCode));
        bytes.AddRange(BitConverter.GetBytes((ushort)0));          // durability
        bytes.AddRange(BitConverter.GetBytes(dwExp));
        bytes.AddRange(BitConverter.GetBytes((ushort)0));          // attack append
        bytes.AddRange(BitConverter.GetBytes(wHPAppend));
        bytes.AddRange(new byte[6]);                               // speed, critical, block appends
        bytes.Add(byIntensify);
        bytes.AddRange(new byte[15]);                              // three empty equipment records
        return new CARDSLOTEX(bytes);
    }

    [Fact]
    public void CardFromItsWireFormTakesLevelFromTheTableAndStatsFromTheFormulas()
    {
        // Card 1001: three stars, base HP 600 (+30 a level), attack 900 (+15); the three-star
        // column of the card-level table puts 1000 exp at level 6 (750 reached, 1050 not).
        var card = new PlayerSingleCard(CardSlot(1001, 1000, 2, 100));

        Assert.Equal(3, card.m_slot);
        Assert.Equal(6, card.m_cardLv);
        Assert.Equal(825u + 100u, card.m_AllHp);       // (600 + 5*30) +10% for intensify 2, + append
        Assert.Equal(1072u, card.m_AllAttack);         // (900 + 5*15) + 97
    }
}
