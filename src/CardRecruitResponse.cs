/*
 * Carries recruit results: card and item arrays sized by the caller, with m_bNew holding one flag
 * per card.
 */
using System;

public class CardRecruitResponse : EventArgs
{
    public PlayerSingleCard[] cards;

    public bool[] m_bNew; // 新卡片标志

    public PlayerSingleItem[] items;

    public CardRecruitResponse(int cardSize, int itemSize)
    {
        cards = new PlayerSingleCard[cardSize];
        m_bNew = new bool[cardSize];

        items = new PlayerSingleItem[itemSize];
    }
}
