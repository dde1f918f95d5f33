/// <summary>
/// Holds the rules of a card game in which each card byte packs a colour in the high nibble and a
/// point in the low nibble. The rank of a card comes from its logic value, and one exact card byte
/// set through SetMainDaAValue ranks above all others. That byte must be set before any ranking,
/// because GetCardLogicValue, GetCardType, the CompareCard overloads and SearchDoubleDaA all read
/// it. GetCardType classifies a set of cards, and the array CompareCard overload decides whether a
/// next play beats a first. SearchOutCard looks in a sorted copy of the hand for a play that beats
/// the turn cards, moving on through stronger combinations in turn. The analysis helpers fill
/// tagResult_DA buckets keyed by run length and tagDistributing_DA counts per point and colour, and
/// work in 26-byte buffers.
/// </summary>
public class DA_GameLogic
{
    /// <summary>
    /// The exact card byte, colour and point together, that ranks above every other card; it is
    /// compared against whole bytes, so another card with the same point but a different colour is
    /// not special. It is 0 until set.
    /// </summary>
    private byte m_cbDaACardValue;
    public DA_GameLogic()
    {

    }
    public byte cbDaACardValue { get { return m_cbDaACardValue; } set { m_cbDaACardValue = value; } }

    /// <summary>
    /// 设定DA值
    /// </summary>
    /// <param name="cbMainDaAValue"></param>
    public void SetMainDaAValue(byte cbMainDaAValue)
    {
        // Both this method and the cbDaACardValue setter write the same field, and nothing else
        // changes it.
        m_cbDaACardValue = cbMainDaAValue;
    }
    /// <summary>
    /// 获取牌点
    /// </summary>
    /// <param name="cbCardData"></param>
    /// <returns></returns>
    public byte GetCardValue(byte cbCardData)
    {
        // Keeps the low nibble as the point, for example 0x3D gives 13.
        return (byte)(cbCardData & (byte)0x0F);
    }
    /// <summary>
    /// 获取牌花色
    /// </summary>
    /// <param name="cbCardData"></param>
    /// <returns></returns>
    public byte GetCardColor(byte cbCardData)
    {
        // Keeps the high nibble in place without shifting, for example 0x3D gives 0x30; callers
        // shift right by 4 when they need a colour index from 0 to 15.
        return (byte)(cbCardData & (byte)0xF0);
    }
    /// <summary>
    /// 获取牌花色
    /// </summary>
    /// <param name="cbCardData"></param>
    /// <returns></returns>
    public byte GetCardColor(byte[] cbCardData, byte cbCardCount)
    {
        // Returns the colour shared by the first cbCardCount cards, still in high-nibble form. It
        // returns 240 when the count is zero or any card's colour differs from the first card's
        // colour.
        if (cbCardCount == 0)
        {
            return 240;
        }
        byte firstColor = GetCardColor(cbCardData[0]);
        for (byte i = 0; i < cbCardCount; i++)
        {
            if (GetCardColor(cbCardData[i]) != firstColor)
            {
                return 240;
            }
        }

        return firstColor;
    }

    /// <summary>
    /// 逻辑牌点
    /// </summary>
    /// <param name="cbCardData"></param>
    /// <returns></returns>
    public byte GetCardLogicValue(byte cbCardData)
    {
        // Maps a point to a rank. Points 4 to 13 keep their value, points 1, 2 and 3 become 14, 15
        // and 16, and points 14 and 15 become 17 and 18. For example, 0x22 has point 2 and rank
        // 15, and 0x4F has point 15 and rank 18.
        byte cbCardValue = GetCardValue(cbCardData);

        // This test runs before the point switch, so the special byte gets rank 19 whatever its
        // point, and it outranks every other card.
        if (cbCardData == m_cbDaACardValue) return 19;

        switch (cbCardValue)
        {
            case 1: return 14;
            case 2: return 15;
            case 3: return 16;
            case 14: return 17;
            case 15: return 18;
            default: return cbCardValue;
        }
    }
    /// <summary>
    /// 逻辑比较
    /// </summary>
    /// <param name="cbFirstCard"></param>
    /// <param name="cbNextCard"></param>
    /// <returns></returns>
    public bool CompareCard(byte cbFirstCard, byte cbNextCard)
    {
        // Returns true only when the second card strictly outranks the first, so equal ranks give
        // false and the card already on the table keeps the trick.
        return GetCardLogicValue(cbNextCard) > GetCardLogicValue(cbFirstCard);
    }

    /// <summary>
    /// Rebuilds an index from the point plus 16 times the colour index, which equals the input
    /// byte. For example, 0x23 gives 3 + 16 * 2 = 35, which is 0x23. The branches for 78 and 79
    /// return the same values the arithmetic would give.
    /// </summary>
    public int GetCardIndx(byte cbCardData)
    {
        byte cbCardValue = GetCardValue(cbCardData);
        byte mColor = (byte)((GetCardColor(cbCardData)) >> 4);

        if (cbCardData == 78) 
        {
            return 78;
        }
        else if(cbCardData == 79)
        {
            return 79;
        }

        return cbCardValue + 16 * mColor;
    }

    /// <summary>
    /// 扑克排序
    /// </summary>
    /// <param name="cbCardData"></param>
    /// <param name="cbCardCount"></param>
    public void SortCardList(byte[] cbCardData, byte cbCardCount, byte cbSortType)
    {
        // Sorts the cards in place in descending order of a key chosen by cbSortType. Types 0 and
        // 1 use the logic value, type 2 the raw point and type 3 the colour plus the logic value.
        // Type 4 returns with the order unchanged. With any other type every key stays 0, so the
        // order falls back to descending byte values. Type 1 then regroups the cards by run
        // length.
        if (cbCardCount == 0) return;
        //转换数值
        if (cbSortType == 4) return;
        // Holds one key per card for up to 26 cards, which is the largest count the key buffer
        // allows.
        byte[] cbSortValue = new byte[26];
        for (byte i = 0; i < cbCardCount; i++)
        {
            switch (cbSortType)
            {
                case 0:
                case 1:
                    {
                        cbSortValue[i] = GetCardLogicValue(cbCardData[i]);
                        break;
                    }
                case 2:
                    {
                        cbSortValue[i] = GetCardValue(cbCardData[i]);
                        break;
                    }
                case 3:
                    {
                        // Adds the colour byte to the logic value, so 0x25 gives 0x20 + 5 = 37 and
                        // cards mostly group by colour first and by rank within each colour.
                        cbSortValue[i] = (byte)(GetCardColor(cbCardData[i]) + GetCardLogicValue(cbCardData[i]));
                        break;
                    }
                default:
                    break;
            }
        }
        //排序操作
        bool bSorted = true;
        byte cbSwitchData = 0;
        // Each bubble pass moves the smallest remaining key to the end, so the next pass can stop
        // one position earlier. With a single card cbLast is 0 and no comparison runs.
        byte cbLast = (byte)(cbCardCount - 1);
        do
        {
            bSorted = true;
            for (byte i = 0; i < cbLast; i++)
            {
                // Swaps when the left key is smaller, or when the keys tie and the left byte is
                // smaller. The result runs high key first, and on equal keys the larger byte comes
                // first. For example, keys 9 and 9 on cards 0x19 and 0x39 end up as 0x39 then
                // 0x19.
                if ((cbSortValue[i] < cbSortValue[i + 1]) || ((cbSortValue[i] == cbSortValue[(i + 1)]) && (cbCardData[i] < cbCardData[i + 1])))
                {
                    //设置标志
                    bSorted = false;

                    //扑克数据
                    cbSwitchData = cbCardData[i];
                    cbCardData[i] = cbCardData[i + 1];
                    cbCardData[i + 1] = cbSwitchData;

                    //排序权位
                    cbSwitchData = cbSortValue[i];
                    // Keys are swapped together with the cards, so each key stays aligned with its
                    // card for the later passes.
                    cbSortValue[i] = cbSortValue[i + 1];
                    cbSortValue[i + 1] = cbSwitchData;
                }
            }
            cbLast--;
        } while (bSorted == false);

        // Type 1 buckets the rank-sorted cards and writes them back with the largest groups first.
        // For example, a rank-sorted hand of points 3, 9, 5, 5, 5 gives singles [3, 9] and a
        // triple [5, 5, 5], and becomes 5, 5, 5, 3, 9.
        if (cbSortType == 1)
        {
            int nIndex = 0;
            tagResult_DA result = new tagResult_DA();
            AnalysebCardData(cbCardData, cbCardCount, ref result);
            for (int i = 0; i < result.cbBlockCount.Length; i++)
            {
                int index = result.cbBlockCount.Length - i - 1;
                // Bucket index k holds groups of k + 1 cards, so the bucket takes cbBlockCount[k]
                // * (k + 1) cards, in their stored order.
                for (int j = 0; j < result.cbBlockCount[index] * (index + 1); j++)
                {
                    cbCardData[nIndex + j] = result.cbCardData[index].cbCardData[j];
                }
                nIndex += result.cbBlockCount[index] * (index + 1);
            }
        }
    }
    /// <summary>
    /// 分析扑克
    /// </summary>
    public void AnalysebCardData(byte[] cbCardData, byte cbCardCount, ref tagResult_DA result)
    {
        // Expects cards with equal logic values to be next to each other, as a logic-value sort
        // gives. Each run of equal ranks of length n is appended to bucket n - 1. Counts
        // accumulate into result, so the caller must pass a fresh tagResult_DA. For example, ranks
        // 16, 16, 9 put one pair in bucket 1 and one single in bucket 0.
        for (int i = 0; i < cbCardCount; i++)
        {
            int cbSameCount = 1;
            byte cbLogicValue = GetCardLogicValue(cbCardData[i]);
            for (int j = i + 1; j < cbCardCount; j++)
            {
                if (GetCardLogicValue(cbCardData[j]) != cbLogicValue)
                { break; };

                cbSameCount++;
            }
            // The post-increment yields the group's slot before the count rises, so the group
            // lands at offset slot * n within the bucket.
            byte index = result.cbBlockCount[cbSameCount - 1]++;
            for (byte j = 0; j < cbSameCount; j++)
            {
                result.cbCardData[cbSameCount - 1].cbCardData[index * cbSameCount + j] = cbCardData[i + j];
            }
            // Skips the rest of the run; the loop's own i++ then moves onto the next new value.
            i += cbSameCount - 1;
        }
    }

    /// <summary>
    /// Groups cards the same way as AnalysebCardData but by raw point. It first sorts the caller's
    /// array in place by point with sort type 2, so every caller sees its array reordered. Because
    /// grouping is by point, the special byte joins the other cards of its point.
    /// </summary>
    public void AnalysebCardDataEX(byte[] cbCardData, byte cbCardCount, ref tagResult_DA result)
    {
        SortCardList(cbCardData, cbCardCount, 2);
        for (int i = 0; i < cbCardCount; i++)
        {
            int cbSameCount = 1;
            byte cbLogicValue = GetCardValue(cbCardData[i]);
            for (int j = i + 1; j < cbCardCount; j++)
            {
                if (GetCardValue(cbCardData[j]) != cbLogicValue)
                { break; };

                cbSameCount++;
            }
            byte index = result.cbBlockCount[cbSameCount - 1]++;
            for (byte j = 0; j < cbSameCount; j++)
            {
                result.cbCardData[cbSameCount - 1].cbCardData[index * cbSameCount + j] = cbCardData[i + j];
            }
            i += cbSameCount - 1;
        }
    }

    /// <summary>
    /// 分析牌牌
    /// </summary>
    /// <param name="cbCardData"></param>
    /// <param name="cbCardCount"></param>
    /// <param name="pDistributing"></param>
    public void AnalysebDistributing(byte[] cbCardData, byte cbCardCount, ref tagDistributing_DA pDistributing)
    {
        // Tallies non-zero cards into row point - 1. Slots 0 to 3 take the colour index from the
        // high nibble and slot 5 takes the row total, and cbCardCount counts every card. For
        // example, 0x23 increments row 2 slot 2, row 2 slot 5 and the card count. Counts add to
        // whatever the caller passes in.
        for (byte i = 0; i < cbCardCount; i++)
        {
            if (cbCardData[i] == 0x00) continue;
            byte cbCardColor = GetCardColor(cbCardData[i]);
            byte cbCardValue = GetCardValue(cbCardData[i]);

            pDistributing.cbCardCount++;
            pDistributing.cbDistributing[cbCardValue - 1].Distributing[5]++;
            pDistributing.cbDistributing[cbCardValue - 1].Distributing[(cbCardColor >> 4)]++;
        }
    }
    /// <summary>
    /// Checks that groups of cbCellCount cards form descending consecutive points. It works on a
    /// copy so the caller's order is kept, sorts the copy by point, and reads the first card of
    /// each cell. The cell at position i must have a point equal to the start point minus i. For
    /// example, 13, 12, 11 pass because 12 + 1 and 11 + 2 both equal 13.
    /// </summary>
    public bool IsStructureLink(byte[] cbCardData, byte cbCardCount, byte cbCellCount)
    {
        // A count that is not a whole number of cells cannot form a link.
        if (cbCardCount % cbCellCount != 0) return false;

        byte[] cbTmpCardData = new byte[26];
        DRAVOLIN.DaA.DA_SceneRuntime.Instance.CopyMemory(cbTmpCardData, cbCardData, cbCardCount);

        SortCardList(cbTmpCardData, cbCardCount, 2);

        byte table_count = (byte)(cbCardCount / cbCellCount);
        byte cbBeginCard = GetCardValue(cbTmpCardData[0]);
        // A highest point of 14 or 15 can never start a link.
        if (cbBeginCard >= 14) return false;
        for (byte i = 1; i < table_count; i++)
        {
            byte cbCurCard = GetCardValue(cbTmpCardData[i * cbCellCount]);
            // Lets a point-1 cell follow when the highest point is 13. The point sort puts 1 last,
            // so K, Q, A arrives as 13, 12, 1 and passes.
            if (cbCurCard == 1 && cbBeginCard == 13)
            {
                continue;
            }
            if (cbBeginCard != (byte)(cbCurCard + i))
            {
                return false;
            }

        }
        return true;
    }
    /// <summary>
    /// Handles sets of 1 to 3 cards by fixed patterns first; a 3-card set that matches neither
    /// pattern falls through to the grouped checks. The grouped path calls AnalysebCardDataEX,
    /// which reorders cbCardData in place by point, so callers must expect their array to be sorted
    /// after this call.
    /// </summary>
    public byte GetCardType(byte[] cbCardData, byte cbCardCount)
    {
        switch (cbCardCount)
        {
            case 0:
                return (byte)CT_GZ.CT_ERROR;
            case 1:
                {
                    // A single card is typed by rank: below 17 it is CT_ONLY, 17 or 18 (points 14
                    // and 15) is CT_WANG, and 19 (the special byte) is CT_YIZHIDA.
                    if (GetCardLogicValue(cbCardData[0]) < 17) return (byte)CT_GZ.CT_ONLY;
                    if (GetCardLogicValue(cbCardData[0]) == 17 || GetCardLogicValue(cbCardData[0]) == 18) return (byte)CT_GZ.CT_WANG;

                    if (GetCardLogicValue(cbCardData[0]) == 19) return (byte)CT_GZ.CT_YIZHIDA;
                    return (byte)CT_GZ.CT_ERROR;
                }
            case 2:
                {
                    // Matches only two copies of the exact special byte, and this check wins over
                    // the plain-pair check below.
                    if (cbCardData[0] == m_cbDaACardValue && cbCardData[1] == m_cbDaACardValue) return (byte)CT_GZ.CT_EIGHT_DA_ER;
                    // Both cards must have point 14 or 15, in either combination.
                    if (GetCardValue(cbCardData[0]) == 14 || GetCardValue(cbCardData[0]) == 15) if (GetCardValue(cbCardData[1]) == 14 || GetCardValue(cbCardData[1]) == 15) return (byte)CT_GZ.CT_DOUBLE_WANG;
                    if (GetCardValue(cbCardData[0]) == GetCardValue(cbCardData[1])) return (byte)CT_GZ.CT_DOUBLE;
                    return (byte)CT_GZ.CT_ERROR;
                }
            case 3:
                {
                    // Reads only positions 0 and 2 as given, so the result depends on the order of
                    // the caller's array at this point. The point sort has not run yet.
                    if (GetCardValue(cbCardData[0]) == 15 && GetCardValue(cbCardData[2]) == 14) return (byte)CT_GZ.CT_ANGUISH;
                    if (GetCardValue(cbCardData[0]) == (GetCardValue(cbCardData[1])) && (GetCardValue(cbCardData[1]) == GetCardValue(cbCardData[2]))) return (byte)CT_GZ.CT_THREE;
                    break;
                }
        }

        tagResult_DA result = new tagResult_DA();
        AnalysebCardDataEX(cbCardData, cbCardCount, ref result);

        // The array is now point-sorted, so byte 79 (point 15) leads and byte 78 (point 14)
        // trails. This check therefore sees only the first and last card of the four.
        if (cbCardCount == 4 && (cbCardData[0] == 79 && cbCardData[3] == 78)) return (byte)CT_GZ.CT_TIANWANG;

        // One block of 4, 5 or 6 cards that share a point makes CT_BOMB_CARD; a block of 7 or 8
        // makes CT_DIZHADAN.
        if (cbCardCount >= 4 && cbCardCount <= 6 && result.cbBlockCount[cbCardCount - 1] == 1) return (byte)CT_GZ.CT_BOMB_CARD;
        if (cbCardCount >= 7 && cbCardCount <= 8 && result.cbBlockCount[cbCardCount - 1] == 1) return (byte)CT_GZ.CT_DIZHADAN;

        // Eight cards made of two quads whose points are consecutive, checked with a cell size of
        // 4.
        if (cbCardCount == 8 && result.cbBlockCount[3] * 4 == cbCardCount)
        {
            byte len = (byte)(result.cbBlockCount[3] * 4);
            if (IsStructureLink(result.cbCardData[3].cbCardData, len, 4)) return (byte)CT_GZ.CT_BEACH_PLATE;
        }

        // Three or more singles with all points different and consecutive.
        if (cbCardCount >= 3 && result.cbBlockCount[0] == cbCardCount)
        {
            byte len = result.cbBlockCount[0];
            bool is_link = IsStructureLink(result.cbCardData[0].cbCardData, len, 1);
            if (is_link) return (byte)CT_GZ.CT_SINGLE_LINE;
        }
        // At least three pairs covering every card, with consecutive points.
        if (cbCardCount >= 6 && result.cbBlockCount[1] * 2 == cbCardCount)
        {
            byte len = (byte)(result.cbBlockCount[1] * 2);
            if (IsStructureLink(result.cbCardData[1].cbCardData, len, 2)) return (byte)CT_GZ.CT_DOUBLE_LINE;
        }
        // Exactly three triples with consecutive points.
        if (cbCardCount == 9 && result.cbBlockCount[2] * 3 == cbCardCount)
        {
            byte len = (byte)(result.cbBlockCount[2] * 3);
            if (IsStructureLink(result.cbCardData[2].cbCardData, len, 3)) return (byte)CT_GZ.CT_THREE_LINE;
        }



        return (byte)CT_GZ.CT_ERROR;
    }
    public byte MakeCardData(byte cbValueIndex, byte cbColorIndex)
    {
        // Reverses the split done by GetCardValue and GetCardColor. The 0-based point index gains
        // 1 in the low nibble and the colour index moves to the high nibble, so (3, 2) gives 0x24.
        return (byte)((cbColorIndex << 4) | (cbValueIndex + 1));
    }
    public bool RemoveCard(byte[] cbRemoveCard, byte cbRemoveCount, byte[] cbCardData, byte cbCardCount)
    {
        // Removing more cards than the hand holds is refused.
        if (cbRemoveCount > cbCardCount) return false;

        // Matches run on a copy, so a failed match leaves the caller's array untouched.
        byte cbDeleteCount = 0;
        byte[] cbTempCardData = new byte[26];
        if (cbCardCount > cbTempCardData.Length) return false;

        DRAVOLIN.DaA.DA_SceneRuntime.Instance.CopyMemory(cbTempCardData, cbCardData, cbCardCount);

        for (byte i = 0; i < cbRemoveCount; i++)
        {
            for (byte j = 0; j < cbCardCount; j++)
            {
                if (cbRemoveCard[i] == cbTempCardData[j])
                {
                    cbDeleteCount++;
                    // Zero marks a used card, so a repeated card in the remove list needs a
                    // separate copy in the hand. A byte 0 already in the hand is also dropped
                    // during compaction.
                    cbTempCardData[j] = 0;
                    break;
                }
            }
        }

        // Every card to remove must be found; a partial match returns false and writes nothing
        // back.
        if (cbDeleteCount != cbRemoveCount) return false;

        byte cbCardPos = 0;
        for (byte i = 0; i < cbCardCount; i++)
        {
            if (cbTempCardData[i] != 0)
            {
                // Compacts the kept cards to the front; positions from the new count onward keep
                // their old bytes, so the caller has to track the reduced count.
                cbCardData[cbCardPos++] = cbTempCardData[i];
            }
        }

        return true;
    }
    /// <summary>
    /// Returns true when the next play beats the first. Both arrays are typed first, and
    /// GetCardType reorders each of them in place by point. Types whose code is 9 or higher form a
    /// strong tier that is settled before the per-type rules below.
    /// </summary>
    public bool CompareCard(byte[] cbFirstCard, byte[] cbNextCard, byte cbFirstCount, byte cbNextCount)
    {
        byte cbNextType = GetCardType(cbNextCard, cbNextCount);
        byte cbFirstType = GetCardType(cbFirstCard, cbFirstCount);


        if (cbFirstType >= 9 || cbNextType >= 9)
        {
            // CT_EIGHT_DA_ER wins on either side before any other rule. If the other side alone is
            // strong, that side wins.
            if (cbNextType == (byte)CT_GZ.CT_EIGHT_DA_ER) return true;
            if (cbFirstType == (byte)CT_GZ.CT_EIGHT_DA_ER) return false;

            if (cbNextType < 9) return false;
            if (cbFirstType < 9) return true;
            // When both sides are the same strong type and size, CT_BEACH_PLATE and CT_THREE_LINE
            // compare their highest points. Other types compare the logic value of the first card,
            // the highest point after the sort.
            if (cbFirstCount == cbNextCount && cbFirstType == cbNextType)
            {
                if (cbFirstType == (byte)CT_GZ.CT_BEACH_PLATE || cbFirstType == (byte)CT_GZ.CT_THREE_LINE)
                {
                    return CompareCardByValue(cbFirstCard, cbNextCard, cbFirstCount, cbNextCount);
                }
                return GetCardLogicValue(cbNextCard[0]) > GetCardLogicValue(cbFirstCard[0]);
            }
            // For the same size but different types, only a next play of CT_DIZHADAN wins; in
            // every other case the first play holds.
            if (cbFirstCount == cbNextCount && cbFirstType != cbNextType)
            {
                if (cbNextType == (byte)CT_GZ.CT_DIZHADAN) return true;
                if (cbFirstType == (byte)CT_GZ.CT_DIZHADAN) return false;
                return false;
            }
            // For different sizes the higher type code wins.
            return cbNextType > cbFirstType;
        }
        switch (cbFirstType)
        {
            case (byte)CT_GZ.CT_ONLY:
                {
                    byte cbNextLogicVolue = GetCardLogicValue(cbNextCard[0]);
                    byte cbFirstLogicVolue = GetCardLogicValue(cbFirstCard[0]);
                    // A single is beaten by any type with code 7 or higher, by the special single
                    // or by a CT_WANG card, or by a higher-ranked plain single.
                    if (cbNextType >= 7) return true;
                    if (cbNextType == (byte)CT_GZ.CT_YIZHIDA || cbNextType == (byte)CT_GZ.CT_WANG) return true;
                    if (cbNextType != cbFirstType) return false;
                    return cbNextLogicVolue > cbFirstLogicVolue;
                }
            case (byte)CT_GZ.CT_DOUBLE:
                {
                    byte cbNextLogicVolue = GetCardLogicValue(cbNextCard[0]);
                    byte cbFirstLogicVolue = GetCardLogicValue(cbFirstCard[0]);
                    if (cbNextType >= 7) return true;
                    if (cbNextType != cbFirstType) return false;
                    // A pair led by the special byte would rank 19 on its first card, so the
                    // second card, which has the same point, is compared instead.
                    if (cbNextCard[0] == m_cbDaACardValue || cbFirstCard[0] == m_cbDaACardValue)
                    {
                        byte cbNext = GetCardLogicValue(cbNextCard[1]);
                        byte cbFirst = GetCardLogicValue(cbFirstCard[1]);
                        return cbNext > cbFirst;
                    }
                    return cbNextLogicVolue > cbFirstLogicVolue;
                }
            case (byte)CT_GZ.CT_SINGLE_LINE:
                {
                    if (cbNextType >= 7) return true;
                    if (cbFirstCount != cbNextCount) return false;
                    return CompareCardByValue(cbFirstCard, cbNextCard, cbFirstCount, cbNextCount);
                }
            case (byte)CT_GZ.CT_DOUBLE_LINE:
                {
                    // Double lines need type code 8 or higher to be beaten by another type;
                    // otherwise the same length and a higher top point are required.
                    if (cbNextType >= 8) return true;
                    if (cbFirstCount != cbNextCount) return false;
                    return CompareCardByValue(cbFirstCard, cbNextCard, cbFirstCount, cbNextCount);
                }
            case (byte)CT_GZ.CT_WANG:
                {
                    if (cbNextType >= 8) return true;
                    if (cbNextType == (byte)CT_GZ.CT_YIZHIDA)
                    {
                        return true;
                    }
                    if (cbNextType == (byte)CT_GZ.CT_WANG)
                    {
                        return GetCardLogicValue(cbNextCard[0]) > GetCardLogicValue(cbFirstCard[0]);
                    }
                    return false;

                }
            case (byte)CT_GZ.CT_YIZHIDA:
                {
                    // The special single loses only to a play with type code 8 or higher that has
                    // at least five cards.
                    if (cbNextType >= 8 && cbNextCount >= 5)
                    {
                        return true;
                    }
                    return false;
                }
            case (byte)CT_GZ.CT_THREE:
                {
                    //判断逻辑值大小                  
                    if (cbNextType == (byte)CT_GZ.CT_BOMB_CARD)
                    {
                        return true;
                    }
                    // A triple that holds the special byte is compared on its third card, for the
                    // same reason as pairs.
                    if (cbNextType == (byte)CT_GZ.CT_THREE)
                    {
                        if (cbNextCard[0] == m_cbDaACardValue || cbFirstCard[0] == m_cbDaACardValue)
                        {
                            return GetCardLogicValue(cbNextCard[2]) > GetCardLogicValue(cbFirstCard[2]);

                        }
                        return GetCardLogicValue(cbNextCard[0]) > GetCardLogicValue(cbFirstCard[0]);
                    }
                    else
                    {
                        return false;
                    }
                }
            case (byte)CT_GZ.CT_BOMB_CARD:
                {
                    // Between bombs, more cards win outright. At equal size a rank of 19 counts as
                    // 14, so a special-byte bomb ties with a bomb of point 1 and does not beat it.
                    if (cbNextCount != cbFirstCount && cbNextType == cbFirstType) return cbNextCount > cbFirstCount;
                    if (cbNextCount == cbFirstCount && cbNextType == cbFirstType)
                    {
                        int cbNextLogicVolue = GetCardLogicValue(cbNextCard[0]);
                        int cbFirstLogicVolue = GetCardLogicValue(cbFirstCard[0]);
                        cbNextLogicVolue = cbNextLogicVolue == 19 ? 14 : cbNextLogicVolue;
                        cbFirstLogicVolue = cbFirstLogicVolue == 19 ? 14 : cbFirstLogicVolue;
                        return cbNextLogicVolue > cbFirstLogicVolue;
                    }
                    return false;
                }
            default:
                {
                    // First types with no case here, such as CT_DOUBLE_WANG or CT_ANGUISH, are
                    // never beaten through this path.
                    return false;
                }
        }
    }
    /// <summary>
    /// Finds the top point of each set; point 1 counts as 14 unless the same set also holds a point
    /// 2, in which case it stays 1. For example, next {1, 13, 12} scores 14 against first {13, 12,
    /// 11} at 13, so next wins. A set {3, 2, 1} scores 3.
    /// </summary>
    public bool CompareCardByValue(byte[] FristCard, byte[] NextCard, byte cbFirstCount, byte cbNextCount)
    {

        bool isAHaveDa = false;
        // Slot 0 holds the top point with point 1 raised to 14, and slot 1 holds the top raw
        // point; the presence of a point 2 picks which slot is used.
        byte[] next_value = new byte[2];
        for (byte i = 0; i < cbNextCount; i++)
        {
            byte value = GetCardValue(NextCard[i]);

            if (!isAHaveDa && value == 2)
            {
                isAHaveDa = true;
            }
            if (value == 1)
            {
                if (14 > next_value[0]) next_value[0] = 14;
                if (value > next_value[1]) next_value[1] = value;
            }
            else
            {
                if (value > next_value[0]) next_value[0] = value;
                if (value > next_value[1]) next_value[1] = value;
            }
        }

        bool isNextHaveA = false;
        byte[] first_value = new byte[2];
        for (byte i = 0; i < cbFirstCount; i++)
        {
            byte value = GetCardValue(FristCard[i]);
            if (!isNextHaveA && value == 2)
            {
                isNextHaveA = true;
            }
            if (value == 1)
            {
                if (14 > first_value[0]) first_value[0] = 14;
                if (value > first_value[1]) first_value[1] = value;
            }
            else
            {
                if (value > first_value[0]) first_value[0] = value;
                if (value > first_value[1]) first_value[1] = value;
            }
        }

        byte max_next = (isAHaveDa == false) ? next_value[0] : next_value[1];
        byte max_fist = (isNextHaveA == false) ? first_value[0] : first_value[1];

        // Only a strictly higher top point wins, so equal tops return false.
        return max_next > max_fist;
    }
    public bool SearchOutCard(byte[] cbHandCardData, byte cbHandCardCount, byte[] cbTurnCardData, byte cbTurnCardCount, ref tagOutCardResult_DA OutCardResult, bool bSearchTakeCard = true)
    {
        // Clears any previous answer so the result reflects this search alone.
        OutCardResult.Clear();
        byte[] cbHandCard = new byte[26];

        byte cbHandCount = cbHandCardCount;
        DRAVOLIN.DaA.DA_SceneRuntime.Instance.CopyMemory(cbHandCard, cbHandCardData, cbHandCardCount);
        // Sorts the copy by logic value so AnalysebCardData on the next lines sees equal ranks
        // next to each other.
        SortCardList(cbHandCard, cbHandCount, 0);

        // GetCardType also reorders cbTurnCardData in place by point.
        byte cbTurnType = GetCardType(cbTurnCardData, cbTurnCardCount);

        tagResult_DA result = new tagResult_DA();
        AnalysebCardData(cbHandCard, cbHandCount, ref result);

        tagResult_DA FourciresultEX = new tagResult_DA();
        // This call re-sorts cbHandCard by raw point in place, so every later read of cbHandCard
        // sees point order, not rank order.
        AnalysebCardDataEX(cbHandCard, cbHandCount, ref FourciresultEX);

        if (bSearchTakeCard)
        {
            //如果可以用炸弹有牌拿牌
            tagDistributing_DA Distributing = new tagDistributing_DA();
            AnalysebDistributing(cbHandCard, cbHandCount, ref Distributing);
            // When the turn is a bomb or a three, the search tries to answer with point-4 cards
            // (row 3), one fewer than the turn count, taken from colour index 3 downward. For
            // example, a three-card turn needs two point-4 cards in hand.
            if (cbTurnType == (byte)CT_GZ.CT_BOMB_CARD || cbTurnType == (byte)CT_GZ.CT_THREE)
            {
                if (Distributing.cbDistributing[3].Distributing[5] >= cbTurnCardCount - 1)
                {
                    for (byte i = 3; i >= 0; i--)
                    {
                        if (Distributing.cbDistributing[3].Distributing[i] > 0)
                        {
                            for (byte j = 0; j < Distributing.cbDistributing[3].Distributing[i]; j++)
                            {
                                OutCardResult.cbResultCard[OutCardResult.cbCardCount++] = MakeCardData(3, i);

                                if (OutCardResult.cbCardCount == cbTurnCardCount - 1)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }

        // A turn with no valid type is treated as a lead. With no turn cards, the whole hand is
        // played if it forms a type; otherwise the smallest group size present is played.
        if (cbTurnType == (byte)CT_GZ.CT_ERROR)
        {
            if (cbTurnCardCount == 0) //第一手出牌
            {
                byte holdType = GetCardType(cbHandCard, cbHandCount);
                if (holdType != (byte)CT_GZ.CT_ERROR)
                {
                    OutCardResult.cbCardCount = cbHandCount;
                    DRAVOLIN.DaA.DA_SceneRuntime.Instance.CopyMemory(OutCardResult.cbResultCard, cbHandCard, cbHandCount);
                    return true;
                }

            }
            for (byte i = 0; i < result.cbBlockCount.Length; i++)
            {
                if (result.cbBlockCount[i] > 0)
                {

                    // The return on the first pass means j is always the last slot, which is the
                    // lowest-ranked group of that size.
                    for (int j = result.cbBlockCount[i] - 1; j >= 0; j--)
                    {
                        OutCardResult.cbCardCount = (byte)(i + 1);
                        DRAVOLIN.DaA.DA_SceneRuntime.Instance.CopyMemory(OutCardResult.cbResultCard, result.cbCardData[i].cbCardData, 0, (byte)((i + 1) * j), (byte)(i + 1));
                        return true;
                    }
                }
            }
            // Reached only when every bucket is empty.
            OutCardResult.cbCardCount = 1;
            OutCardResult.cbResultCard[0] = cbHandCard[cbHandCount - 1];
            return true;
        }
        if (cbTurnType == (byte)CT_GZ.CT_ONLY || cbTurnType == (byte)CT_GZ.CT_WANG) //单牌类型
        {
            if (result.cbBlockCount[0] > 0) //查找单牌
            {
                // Scans singles from the lowest rank upward, so the cheapest single that wins is
                // chosen.
                for (int i = result.cbBlockCount[0] - 1; i >= 0; i--)
                {
                    if (CompareCard(cbTurnCardData[0], result.cbCardData[0].cbCardData[i])) //比上家大
                    {
                        OutCardResult.cbCardCount = cbTurnCardCount;
                        OutCardResult.cbResultCard[0] = result.cbCardData[0].cbCardData[i];
                        //找到
                        return true;
                    }
                }
            }

            //如果最大的牌是大A的话则优先拆开
            if (cbHandCard[0] == m_cbDaACardValue && cbHandCard[1] != m_cbDaACardValue)
            {
                // cbHandCard is in point order here, so position 0 holds the highest point. The
                // special byte is played alone only when it is not paired with a second copy.
                OutCardResult.cbCardCount = 1;
                OutCardResult.cbResultCard[0] = cbHandCard[0];
                return true;
            }

            //拆对
            if (FourciresultEX.cbBlockCount[1] > 0)
            {
                for (int i = FourciresultEX.cbBlockCount[1] - 1; i >= 0; i--)
                {
                    byte level = GetCardLogicValue(FourciresultEX.cbCardData[1].cbCardData[2 * i]);
                    // Never breaks pairs ranked 17 or higher, which covers points 14 and 15 and
                    // pairs led by the special byte.
                    if (level >= 17) continue;
                    if (CompareCard(cbTurnCardData[0], FourciresultEX.cbCardData[1].cbCardData[2 * i])) //比上家大
                    {
                        OutCardResult.cbCardCount = 1;
                        OutCardResult.cbResultCard[0] = FourciresultEX.cbCardData[1].cbCardData[2 * i];
                        //找到
                        return true;
                    }
                }
            }
        }
        else if (cbTurnType == (byte)CT_GZ.CT_DOUBLE)//对子类型
        {
            // Tries pairs from the lowest upward and skips pairs ranked 17 or higher. CompareCard
            // applies the pair rules, including the special-byte rule.
            if (FourciresultEX.cbBlockCount[1] > 0)
            {
                for (int i = FourciresultEX.cbBlockCount[1] - 1; i >= 0; i--)
                {

                    byte card1Level = GetCardLogicValue(FourciresultEX.cbCardData[1].cbCardData[2 * i]);
                    if (card1Level >= 17) continue;

                    byte[] cbCompareCard = new byte[26];
                    for (byte j = 0; j < 2; j++)
                    {
                        cbCompareCard[j] = FourciresultEX.cbCardData[1].cbCardData[2 * i + j];
                    }

                    if (CompareCard(cbTurnCardData, cbCompareCard, cbTurnCardCount, cbTurnCardCount))
                    {
                        OutCardResult.cbCardCount = cbTurnCardCount;
                        DRAVOLIN.DaA.DA_SceneRuntime.Instance.CopyMemory(OutCardResult.cbResultCard, cbCompareCard, cbTurnCardCount);
                        return true;
                    }

                }
            }
        }
        else if (cbTurnType == (byte)CT_GZ.CT_SINGLE_LINE || cbTurnType == (byte)CT_GZ.CT_DOUBLE_LINE)//连牌
        {
            // Sorts a copy of the turn by point and uses its highest card as the reference. When
            // the run goes from 13 down to 1, the point-1 card becomes the reference, so the
            // answer starts from the low end.
            byte[] cbTempTurnCardData = new byte[26];
            byte cbTempTurnCount = cbTurnCardCount;
            DRAVOLIN.DaA.DA_SceneRuntime.Instance.CopyMemory(cbTempTurnCardData, cbTurnCardData, cbTempTurnCount);
            SortCardList(cbTempTurnCardData, cbTempTurnCount, 2);

            byte cbSrarchLevel = cbTempTurnCardData[0];
            if (GetCardValue(cbSrarchLevel) == 13 && GetCardValue(cbTempTurnCardData[cbTempTurnCount - 1]) == 1)
            {
                cbSrarchLevel = cbTempTurnCardData[cbTempTurnCount - 1];
            }

            int cbConnectCont = cbTurnCardCount;
            if (cbTurnType == (byte)CT_GZ.CT_DOUBLE_LINE) // 双顺
            {
                // A double line of 6 cards is 3 linked points.
                cbConnectCont = cbConnectCont / 2;
            }
            if (SearchLinkCard(cbHandCard, cbHandCount, cbSrarchLevel, cbTurnType, (byte)cbConnectCont, ref OutCardResult)) return true;
        }

        // Triples may answer these turn types; CompareCard decides whether a triple actually wins.
        if (cbTurnType == (byte)CT_GZ.CT_THREE || cbTurnType == (byte)CT_GZ.CT_ONLY || cbTurnType == (byte)CT_GZ.CT_DOUBLE || cbTurnType == (byte)CT_GZ.CT_SINGLE_LINE)
        {
            //三条
            if (FourciresultEX.cbBlockCount[2] > 0)
            {
                for (int i = FourciresultEX.cbBlockCount[2] - 1; i >= 0; i--)
                {
                    byte[] cbCompareCard = new byte[26];
                    for (byte j = 0; j < 3; j++)
                    {
                        cbCompareCard[j] = FourciresultEX.cbCardData[2].cbCardData[3 * i + j];
                    }
                    if (CompareCard(cbTurnCardData, cbCompareCard, cbTurnCardCount, 3))
                    {
                        OutCardResult.cbCardCount = 3;
                        DRAVOLIN.DaA.DA_SceneRuntime.Instance.CopyMemory(OutCardResult.cbResultCard, cbCompareCard, 3);
                        return true;
                    }
                }
            }
        }

        if (cbTurnType <= (byte)CT_GZ.CT_BOMB_CARD)
        {
            // Buckets 3 to 5 hold bombs of 4 to 6 cards, tried smallest size first and lowest
            // point first.
            for (byte i = 3; i < 6; i++)
            {
                if (FourciresultEX.cbBlockCount[i] > 0)
                {
                    for (int j = FourciresultEX.cbBlockCount[i] - 1; j >= 0; j--)
                    {
                        byte[] cbCompareCard = new byte[26];
                        for (byte k = 0; k < i + 1; k++)
                        {
                            cbCompareCard[k] = FourciresultEX.cbCardData[i].cbCardData[(i + 1) * j + k];
                        }
                        if (CompareCard(cbTurnCardData, cbCompareCard, cbTurnCardCount, (byte)(i + 1)))
                        {
                            OutCardResult.cbCardCount = (byte)(i + 1);
                            DRAVOLIN.DaA.DA_SceneRuntime.Instance.CopyMemory(OutCardResult.cbResultCard, cbCompareCard, (byte)(i + 1));
                            return true;
                        }
                    }
                }
            }

        }

        if (cbTurnType < (byte)CT_GZ.CT_DOUBLE_WANG && SearchDoubleWang(cbHandCard, cbHandCount, ref OutCardResult))
        {
            return true;
        }
        // For turns below CT_THREE_LINE the reference becomes MakeCardData(1, 0), point 2.
        // SearchLinkCard then starts its scan at row 2 - 3 + 1 = 0.
        if (cbTurnType <= (byte)CT_GZ.CT_THREE_LINE)
        {
            byte cbLevel = 0;
            if (cbTurnType == (byte)CT_GZ.CT_THREE_LINE)
            {
                cbLevel = cbTurnCardData[0];
            }
            else
            {
                cbLevel = MakeCardData(2, 0);
            }
            if (cbTurnType < (byte)CT_GZ.CT_THREE_LINE)
            {
                cbLevel = MakeCardData(1, 0);
            }
            if (SearchLinkCard(cbHandCard, cbHandCount, cbLevel, (byte)CT_GZ.CT_THREE_LINE, cbTurnCardCount, ref OutCardResult)) return true;
        }
        // A beach-plate answer is checked again with CompareCard, because SearchLinkCard finds any
        // link at or above the reference without comparing it to the turn.
        if (cbTurnType <= (byte)CT_GZ.CT_BEACH_PLATE)
        {
            byte cbLevel = 0;
            if (cbTurnType == (byte)CT_GZ.CT_BEACH_PLATE)
            {
                cbLevel = cbTurnCardData[0];
            }
            else
            {
                cbLevel = MakeCardData(1, 0);
            }
            //四顺
            bool b = SearchLinkCard(cbHandCard, cbHandCount, cbLevel, (byte)CT_GZ.CT_BEACH_PLATE, cbTurnCardCount, ref OutCardResult);
            if (b && CompareCard(cbTurnCardData, OutCardResult.cbResultCard, cbTurnCardCount, OutCardResult.cbCardCount))
            {
                return b;
            }
        }
        if (cbTurnType <= (byte)CT_GZ.CT_DIZHADAN)
        {
            // Buckets 6 and 7 hold bombs of 7 and 8 cards.
            for (byte i = 6; i < 8; i++)
            {
                if (FourciresultEX.cbBlockCount[i] > 0)
                {
                    for (int j = FourciresultEX.cbBlockCount[i] - 1; j >= 0; j--)
                    {
                        byte[] cbCompareCard = new byte[26];
                        for (byte k = 0; k < i + 1; k++)
                        {
                            cbCompareCard[k] = FourciresultEX.cbCardData[i].cbCardData[(i + 1) * j + k];
                        }
                        if (CompareCard(cbTurnCardData, cbCompareCard, cbTurnCardCount, (byte)(i + 1)))
                        {
                            OutCardResult.cbCardCount = (byte)(i + 1);
                            DRAVOLIN.DaA.DA_SceneRuntime.Instance.CopyMemory(OutCardResult.cbResultCard, cbCompareCard, (byte)(i + 1));
                            return true;
                        }
                    }
                }
            }
        }

        // Special byte groups run last in rising order, each only when it outranks the turn type.
        // Each helper zeroes the result before it searches.
        if (cbTurnType < (byte)CT_GZ.CT_ANGUISH && SearchThreeWang(cbHandCard, cbHandCount, ref OutCardResult)) return true;


        if (cbTurnType < (byte)CT_GZ.CT_TIANWANG && SearchTianWang(cbHandCard, cbHandCount, ref OutCardResult)) return true;


        //搜索八达二
        if (cbTurnType < (byte)CT_GZ.CT_EIGHT_DA_ER && cbTurnType < (byte)CT_GZ.CT_TIANWANG && SearchDoubleDaA(cbHandCard, cbHandCount, ref OutCardResult)) return true;

        return false;
    }
    /// <summary>
    /// Runs only the answer with point-4 cards from SearchOutCard, on its own sorted copy of the
    /// hand, and returns false when that answer does not apply.
    /// </summary>
    public bool SearchTakeCard(byte[] cbHandCardData, byte cbHandCardCount, byte[] cbTurnCardData, byte cbTurnCardCount, ref tagOutCardResult_DA OutCardResult)
    {
        OutCardResult.Clear();
        byte[] cbHandCard = new byte[26];

        byte cbHandCount = cbHandCardCount;
        DRAVOLIN.DaA.DA_SceneRuntime.Instance.CopyMemory(cbHandCard, cbHandCardData, cbHandCardCount);
        SortCardList(cbHandCard, cbHandCount, 0);

        byte cbTurnType = GetCardType(cbTurnCardData, cbTurnCardCount);

        //如果可以用炸弹有牌拿牌
        tagDistributing_DA Distributing = new tagDistributing_DA();
        AnalysebDistributing(cbHandCard, cbHandCount, ref Distributing);
        if (cbTurnType == (byte)CT_GZ.CT_BOMB_CARD || cbTurnType == (byte)CT_GZ.CT_THREE)
        {
            if (Distributing.cbDistributing[3].Distributing[5] >= cbTurnCardCount - 1)
            {
                for (byte i = 3; i >= 0; i--)
                {
                    if (Distributing.cbDistributing[3].Distributing[i] > 0)
                    {
                        for (byte j = 0; j < Distributing.cbDistributing[3].Distributing[i]; j++)
                        {
                            OutCardResult.cbResultCard[OutCardResult.cbCardCount++] = MakeCardData(3, i);

                            if (OutCardResult.cbCardCount == cbTurnCardCount - 1)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Looks for the lowest link above a reference card in a distribution of the hand. cbBlockCount
    /// is the number of cards per point and cbConcatCount the number of consecutive points. Single
    /// and double lines take their length from cbLinkCount, three lines are fixed at three triples
    /// and beach plates at two quads.
    /// </summary>
    public bool SearchLinkCard(byte[] cbHandCardData, byte cbHandCardCount, byte cbReferCard, byte cbCardType, byte cbLinkCount, ref tagOutCardResult_DA OutCardResult)
    {
        // A reference of point 1 is treated as the top of a link, so nothing can beat it here.
        if (GetCardValue(cbReferCard) == 1) return false;
        DRAVOLIN.DaA.DA_SceneRuntime.ZeroMemory(OutCardResult.cbResultCard);
        OutCardResult.cbCardCount = 0;
        byte cbBlockCount;
        byte cbConcatCount;
        switch (cbCardType)
        {
            case (byte)CT_GZ.CT_SINGLE_LINE://不带牌
                {
                    cbBlockCount = 1;
                    cbConcatCount = cbLinkCount;
                    break;
                }
            case (byte)CT_GZ.CT_DOUBLE_LINE: //对子
                {
                    cbBlockCount = 2;
                    cbConcatCount = cbLinkCount;
                    break;
                }
            case (byte)CT_GZ.CT_THREE_LINE: //三
                {
                    cbBlockCount = 3;
                    cbConcatCount = 3;
                    break;
                }
            case (byte)CT_GZ.CT_BEACH_PLATE:
                {
                    cbBlockCount = 4;
                    cbConcatCount = 2;
                    break;
                }
            default:
                {
                    return false;
                }
        }
        if (cbHandCardCount < cbBlockCount * cbConcatCount) return false;

        byte cbFirstLogicOutCard = 0;
        if (cbReferCard != 0)
        {
            // The scan starts one point above the reference link's low end. For example, a
            // reference top of 9 on a 5-card line gives row 9 - 5 + 1 = 5, which is point 6, so
            // the first candidate is points 6 to 10.
            cbFirstLogicOutCard = (byte)(GetCardValue(cbReferCard) - cbConcatCount + 1);
        }
        tagDistributing_DA Distributing = new tagDistributing_DA();
        AnalysebDistributing(cbHandCardData, cbHandCardCount, ref Distributing);

        byte cbValueCount = 0;
        for (byte i = cbFirstLogicOutCard; i < 13; i++)
        {
            // A row with too few cards resets the run; the first run to reach cbConcatCount rows
            // wins, filled from its highest row downward.
            if (Distributing.cbDistributing[i].Distributing[5] < cbBlockCount)
            {
                cbValueCount = 0;
                continue;
            }
            else if (++cbValueCount == cbConcatCount)
            {
                OutCardResult.cbCardCount = 0;
                for (int j = i; j >= i - cbConcatCount + 1; j--)
                {
                    byte cbSignedCount = 0;
                    // Colours are visited 3, 0, 1, 2, and the loop stops once the block is full;
                    // the row is known to hold enough cards.
                    for (int k = 3; true; k = (k + 1) % 4)
                    {
                        if (Distributing.cbDistributing[j].Distributing[k] > 0)
                        {
                            for (int n = 0; n < Distributing.cbDistributing[j].Distributing[k]; n++)
                            {
                                OutCardResult.cbResultCard[OutCardResult.cbCardCount++] = MakeCardData((byte)j, (byte)k);
                                if (++cbSignedCount == cbBlockCount)
                                {
                                    break;
                                }
                            }
                            if (cbSignedCount == cbBlockCount)
                            {
                                break;
                            }
                        }
                    }
                }
                return true;
            }
        }
        // After the scan, cbValueCount counts the rows that end at point 13. If one more row is
        // missing and point 1 has enough cards, point 1 completes the link, such as 10, J, Q, K, A
        // for a 5-card line.
        if (cbValueCount == cbConcatCount - 1 && Distributing.cbDistributing[0].Distributing[5] >= cbBlockCount)
        {
            OutCardResult.cbCardCount = 0;
            byte cbSignedCount = 0;
            for (int i = 3; true; i = (i + 1) % 4)
            {
                if (Distributing.cbDistributing[0].Distributing[i] > 0)
                {
                    for (int j = 0; j < Distributing.cbDistributing[0].Distributing[i]; j++)
                    {
                        OutCardResult.cbResultCard[OutCardResult.cbCardCount++] = MakeCardData(0, (byte)i);
                        if (++cbSignedCount == cbBlockCount)
                        {
                            break;
                        }
                    }
                    if (cbSignedCount == cbBlockCount)
                    {
                        break;
                    }
                }
            }
            // Takes the cbConcatCount - 1 rows from point 13 downward; with a length of 5 these
            // are rows 12 to 9.
            for (int i = 12; i >= 14 - cbConcatCount; i--)
            {
                cbSignedCount = 0;
                for (int j = 3; true; j = (j + 1) % 4)
                {
                    if (Distributing.cbDistributing[i].Distributing[j] > 0)
                    {
                        for (int k = 0; k < Distributing.cbDistributing[i].Distributing[j]; k++)
                        {
                            OutCardResult.cbResultCard[OutCardResult.cbCardCount++] = MakeCardData((byte)(i), (byte)j);
                            if (++cbSignedCount == cbBlockCount)
                            {
                                break;
                            }
                        }
                        if (cbSignedCount == cbBlockCount)
                        {
                            break;
                        }
                    }
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 搜索天王炸弹
    /// </summary>
    /// <param name="cbHandCardData"></param>
    /// <param name="cbHandCardCount"></param>
    /// <param name="OutCardResult"></param>
    /// <returns></returns>
    public bool SearchTianWang(byte[] cbHandCardData, byte cbHandCardCount, ref tagOutCardResult_DA OutCardResult)
    {
        // Scans at most the first six positions, so the hand must be sorted with bytes 79 and 78
        // in front, as the point sort in SearchOutCard leaves them. The search succeeds only when
        // exactly four are found.
        DRAVOLIN.DaA.DA_SceneRuntime.ZeroMemory(OutCardResult.cbResultCard);
        OutCardResult.cbCardCount = 0;

        if (cbHandCardCount < 4) return false;

        int nIndex = cbHandCardCount;
        if (cbHandCardCount > 6)
        {
            nIndex = 6;
        }

        for (int i = 0; i < nIndex; i++)
        {
            if (cbHandCardData[i] == 79 || cbHandCardData[i] == 78)
            {
                OutCardResult.cbResultCard[OutCardResult.cbCardCount++] = cbHandCardData[i];
            }
        }

        if (OutCardResult.cbCardCount == 4) return true;

        return false;
    }

    /// <summary>
    /// 搜索大小王
    /// </summary>
    /// <param name="cbHandCardData"></param>
    /// <param name="cbHandCardCount"></param>
    /// <param name="OutCardResult"></param>
    /// <returns></returns>
    public bool SearchDoubleWang(byte[] cbHandCardData, byte cbHandCardCount, ref tagOutCardResult_DA OutCardResult)
    {
        // Same scan as SearchTianWang, but it succeeds only with exactly two such bytes, so three
        // or four present make it fail.
        DRAVOLIN.DaA.DA_SceneRuntime.ZeroMemory(OutCardResult.cbResultCard);
        OutCardResult.cbCardCount = 0;

        if (cbHandCardCount < 2) return false;

        int nIndex = cbHandCardCount;
        if (cbHandCardCount > 6)
        {
            nIndex = 6;
        }

        for (int i = 0; i < nIndex; i++)
        {
            if (cbHandCardData[i] == 79 || cbHandCardData[i] == 78)
            {
                OutCardResult.cbResultCard[OutCardResult.cbCardCount++] = cbHandCardData[i];
            }
        }

        if (OutCardResult.cbCardCount == 2) return true;

        return false;
    }

    private bool SearchThreeWang(byte[] cbHandCardData, byte cbHandCardCount, ref tagOutCardResult_DA OutCardResult)
    {
        // Same scan, but it needs exactly three bytes of 79 or 78 among the first six positions.
        DRAVOLIN.DaA.DA_SceneRuntime.ZeroMemory(OutCardResult.cbResultCard);
        OutCardResult.cbCardCount = 0;

        if (cbHandCardCount < 3) return false;

        int nIndex = cbHandCardCount;
        if (cbHandCardCount > 6)
        {
            nIndex = 6;
        }

        for (int i = 0; i < nIndex; i++)
        {
            if (cbHandCardData[i] == 79 || cbHandCardData[i] == 78)
            {
                OutCardResult.cbResultCard[OutCardResult.cbCardCount++] = cbHandCardData[i];
            }
        }

        if (OutCardResult.cbCardCount == 3) return true;

        return false;
    }

    /// <summary>
    /// Counts exact copies of the special byte anywhere in the hand and succeeds only with exactly
    /// two, writing both into the result.
    /// </summary>
    public bool SearchDoubleDaA(byte[] cbHandCardData, byte cbHandCardCount, ref tagOutCardResult_DA OutCardResult)
    {
        DRAVOLIN.DaA.DA_SceneRuntime.ZeroMemory(OutCardResult.cbResultCard);
        OutCardResult.cbCardCount = 0;

        if (cbHandCardCount < 2) return false;

        int DDCount = 0;
        for (byte i = 0; i < cbHandCardCount; i++)
        {
            if (cbHandCardData[i] == m_cbDaACardValue)
            {
                DDCount++;
            }
        }

        if (DDCount == 2)
        {
            OutCardResult.cbCardCount = 2;
            OutCardResult.cbResultCard[0] = m_cbDaACardValue;
            OutCardResult.cbResultCard[1] = m_cbDaACardValue;
            return true;
        }

        return false;
    }

}
