/*
 * Classifies a group of cards into a numeric play type and decides whether one play beats another,
 * with the two joker indices acting as wildcards. GetCardType splits the cards with GetList and
 * tries each shape through IsSignType. IsSignType either counts ranks directly or lets ChoiceKind
 * recursively put a trial card in place of each joker, then hands the result to ExcludeControl,
 * IsOrder and IsSameNum. CanOutCard compares two classified plays. The two FindCardList overloads
 * build hint lists of playable groups through the Add*Map helpers, which all filter candidates
 * with GetCardType or CanOutCard. Several public methods sort the caller's lists in place.
 */
using System.Collections.Generic;
//======================================================
// 本脚本功能：牌型逻辑判断
//======================================================
public class GDY_Logic : Sing_SK<GDY_Logic> {
    /// <summary>
    /// Chooses which cards GetList keeps: King keeps only the m_Index_L1 and m_Index_L2 cards,
    /// Normal drops them, and Line drops them together with m_Index_2. These values only steer
    /// GetList and are not play type codes.
    /// </summary>
    public enum ListType {
        King = 0,       //王牌
        Line = 1,       //顺子结构类型(3,4,333是结构类型)
        Normal = 2,     //无结构型，一对二对三都算  例如33334
        King_All = 3    //没有结构，就是全王牌组成
    }

    /// <summary>
    /// 获取牌型
    /// </summary>
    /// <returns>The card type.</returns>
    /// <param name="list">List.</param>
    public int GetCardType(List<Card_GDY> list) {
        // Returns 0 when no shape matches, 1 for a single, 2 a pair, 5 three of a kind, 7 four or
        // more of one rank, 3 a straight, 4 a run of pairs and 9 two different jokers. The list is
        // sorted in place with CompareByIndex before the split, so the caller's list comes back
        // reordered, and every later index check relies on that order.
        int cardType = 0;
        int cardCount = list.Count;
        if (cardCount == 0) return cardType;

        //按照牌大小排序
        list.Sort(GDY_Define.CompareByIndex);
        //获取 不用带癞子的牌列表(顺子，飞机，三联对)
        List<Card_GDY> lineList = GetList(list, ListType.Line);
        //获取 不用带癞子的牌列表(单张，对子，炸弹)
        List<Card_GDY> normalList = GetList(list, ListType.Normal);
        //获取 用来当癞子的牌
        List<Card_GDY> kingList = GetList(list, ListType.King);

        // A play made only of jokers is judged by GetKingType alone, so one joker, or two jokers
        // with the same index, comes out as 0.
        if (kingList.Count == cardCount) {
            //传过去的牌全是王牌组成的
            return GetKingType(kingList, cardCount);
        }
        else {
            // The first matching check wins, so same-rank shapes take priority over runs when
            // jokers could complete either: one 5 with three jokers is tried as a bomb before any
            // straight. Same-rank checks use normalList, which keeps 2s; run checks use lineList,
            // which drops them.
            if (cardCount == 1 && kingList.Count != 1) {
                //单张
                cardType = 1;
            }
            else if (cardCount == 2 && IsSignType(normalList, kingList, 2, cardCount)) {
                //对子
                cardType = 2;
            }
            else if (cardCount == 3 && IsSignType(normalList, kingList, 5, cardCount)) {
                //三张
                cardType = 5;
            }
            else if (cardCount >= 4 && IsSignType(normalList, kingList, 7, cardCount)) {
                //炸弹
                cardType = 7;
            }
            else if (cardCount >= 3 && IsSignType(lineList, kingList, 3, cardCount)) {
                //顺子
                cardType = 3;
            }
            else if (cardCount >= 2 && IsSignType(lineList, kingList, 4, cardCount)) {
                //飞机
                cardType = 4;
            }
        }
        return cardType;
    }

    /// <summary>
    /// 获取list的类型
    /// </summary>
    /// <returns>The list.</returns>
    /// <param name="list">List.</param>
    /// <param name="type">Type.</param>
    private List<Card_GDY> GetList(List<Card_GDY> list, ListType type) {
        // Builds a new list, so the input keeps all its cards, and the result keeps the input's
        // order; a null input gives an empty list.
        List<Card_GDY> cardList = new List<Card_GDY>();
        if (list == null) return cardList;

        foreach (Card_GDY card in list) {
            if (type == ListType.King) {
                if (card.m_Index == GDY_Define.m_Index_L2 || card.m_Index == GDY_Define.m_Index_L1) {
                    cardList.Add(card); //王牌
                }
            }
            else if (type == ListType.Line) {
                // Because 2s are left out here, a straight holding a 2 reaches ExcludeControl with
                // fewer cards than the full count and is rejected.
                if (card.m_Index == GDY_Define.m_Index_L2 || card.m_Index == GDY_Define.m_Index_L1 || card.m_Index == GDY_Define.m_Index_2)
                    continue;
                cardList.Add(card); //非王牌
            }
            else if (type == ListType.Normal) {
                if (card.m_Index == GDY_Define.m_Index_L2 || card.m_Index == GDY_Define.m_Index_L1)
                    continue;
                cardList.Add(card);
            }
        }
        return cardList;
    }

    /// <summary>
    /// 判断全是王牌时的牌类型（火箭）
    /// </summary>
    /// <returns>The king type.</returns>
    /// <param name="kingList">King list.</param>
    /// <param name="count">Count.</param>
    public int GetKingType(List<Card_GDY> kingList, int count) {
        // Gives 9 only when exactly two jokers with different indices are passed; a count
        // mismatch, a single joker or two equal indices give 0.
        int cardType = 0;
        if (kingList.Count != count) {
            return cardType;
        }
        if (count == 2 && kingList[0].m_Index != kingList[1].m_Index) {
            //火箭
            cardType = 9;
        }
        return cardType;
    }

    #region 判断牌型
    /// <summary>
    /// 牌列表是否全是type牌[是否有癞子]
    /// </summary>
    /// <returns><c>true</c> if is sign type the specified cardList kingList type count; otherwise, <c>false</c>.</returns>
    /// <param name="cardList">Card list.</param>
    /// <param name="kingList">King list.</param>
    /// <param name="type">Type.</param>
    /// <param name="count">Count.</param>
    private bool IsSignType(List<Card_GDY> cardList, List<Card_GDY> kingList, int type, int count) {
        // An empty cardList fails before jokers are considered, so a play made only of jokers
        // never reaches ChoiceKind; GetCardType routes that case to GetKingType.
        if (cardList == null || cardList.Count == 0 || kingList == null) return false;

        // With any joker present the direct count is skipped and every joker is resolved by
        // substitution.
        if (kingList.Count > 0) {
            //判断带癞子的牌型
            return ChoiceKind(cardList, kingList, kingList.Count, type, count);
        }

        List<Card_GDY> tmpList = null;
        // numArray[k] counts how many distinct ranks appear exactly k+1 times, and tmpList gets
        // one representative per rank: 7,7,6,6 gives numArray[1] = 2 and representatives 7 and 6.
        int[] numArray = new int[12]; //cardList中每个牌数目统计
        // Straights keep every card so ExcludeControl can compare the card count and IsOrder can
        // check each step; other shapes are reduced to one card per rank.
        if (type == 3) {
            tmpList = cardList;
        }
        else {
            //每张牌转换成CardMap结构
            List<CardMap_GDY> mapList = GDY_Define.ListToMap(cardList);
            tmpList = new List<Card_GDY>();
            foreach (CardMap_GDY map in mapList) {
                // Empty map entries are skipped so they neither count nor add a representative.
                if (map.count == 0) continue;
                numArray[map.count - 1] += 1;
                tmpList.Add(map.cardlist[0]);
            }
        }
        return ExcludeControl(tmpList, type, count, numArray);
    }

    /// <summary>
    /// 分情况判断list是否为type牌型
    /// </summary>
    /// <returns><c>true</c>, if kind was choiced, <c>false</c> otherwise.</returns>
    /// <param name="list">List.</param>
    /// <param name="kingList">King list.</param>
    /// <param name="kingCount">癞子个数.</param>
    /// <param name="type">结构类型.</param>
    /// <param name="cardCount">Card count.数</param>
    private bool ChoiceKind(List<Card_GDY> list, List<Card_GDY> kingList, int kingCount, int type, int cardCount) {
        // Depth-first search: each level adds one trial card, index 13 down to 1, to a copy of the
        // list, and only the level for the last joker tests the filled list, so k jokers try up to
        // 13^k fills and the search stops at the first match.
        if (kingCount == 0) {
            return false;
        }
        for (int index = 13; index >= 1; index--) {
            // Index 2 is not tried when GDY_Define.IsLineType reports a run type.
            if (index == 2 && GDY_Define.IsLineType(type)) {
                continue;
            }
            // A fresh copy per trial keeps one branch's substitutes out of the others and leaves
            // the caller's list unchanged.
            List<Card_GDY> cardsList = new List<Card_GDY>(list.ToArray());
            Card_GDY card = new Card_GDY(index);
            cardsList.Add(card);
            cardsList.Sort(GDY_Define.CompareByIndex);
            if (kingCount > 1) {
                if (ChoiceKind(cardsList, kingList, kingCount - 1, type, cardCount)) {
                    return true;
                }
            }
            else {
                List<Card_GDY> tmpList = cardsList;
                int[] numArray = new int[12];
                // The full count is reached unless the source list dropped cards, as lineList
                // drops 2s; then per-rank counting is skipped, numArray stays zero and the
                // pair-run count test in ExcludeControl cannot pass.
                if (type != 3 && cardsList.Count == cardCount) {
                    List<CardMap_GDY> mapList = GDY_Define.ListToMap(cardsList);
                    if (mapList != null) {
                        tmpList = new List<Card_GDY>();
                        foreach (CardMap_GDY map in mapList) {
                            if (map.count == 0) continue;
                            numArray[map.count - 1] += 1;
                            tmpList.Add(map.cardlist[0]);
                        }
                    }
                }
                // For type 3, tmpList is the whole sorted copy, so the straight is judged card by
                // card.
                if (ExcludeControl(tmpList, type, cardCount, numArray)) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 最后判断牌型
    /// </summary>
    /// <returns><c>true</c>, if control was excluded, <c>false</c> otherwise.</returns>
    /// <param name="list">List.</param>
    /// <param name="type">Type.</param>
    /// <param name="count">Count.</param>
    /// <param name="numArray">Size.</param>
    private bool ExcludeControl(List<Card_GDY> list, int type, int count, int[] numArray) {
        // Counts are checked per type before the shape test; type values other than 2, 3, 4, 5 and
        // 7 skip the count checks and go straight to IsSameNum.
        if (numArray.Length < 12 || list == null || list.Count == 0) return false;

        //顺子
        if (type == 3) {
            // A straight needs at least 3 cards, and the list must hold all of them.
            if (count < 3 || list.Count != count) {
                return false;
            }
        }
        else if (type == 4) {
            // A pair-run needs at least 2 ranks and 4 cards, each rank held exactly twice:
            // 8,8,7,7,6,6 gives three ranks with numArray[1] = 3, so it passes here and IsOrder
            // then checks 8,7,6.
            if (list.Count < 2 || count < 4 || numArray[1] != list.Count) {
                return false;
            }
        }
        else if (type == 2) {
            // A pair is one rank held exactly twice in a two-card play.
            if (list.Count != 1 || count != 2 || numArray[1] != list.Count) {
                return false;
            }
        }
        else if (type == 5) {
            // A triple is one rank held exactly three times in a three-card play.
            if (list.Count != 1 || count != 3 || numArray[2] != list.Count) {
                return false;
            }
        }
        else if (type == 7) {
            // A bomb only needs one rank and at least 4 cards, so four 5s and six 5s are both type
            // 7.
            if (list.Count != 1 || count < 4) {
                return false;
            }
        }

        // Run types need consecutive ranks; every other type only needs all representatives to
        // share one index.
        if (GDY_Define.IsLineType(type)) {
            return IsOrder(list);
        }
        return IsSameNum(list);
    }

    /// <summary>
    /// 是否从大到小有序排列
    /// </summary>
    /// <returns><c>true</c>, if order was ised, <c>false</c> otherwise.</returns>
    /// <param name="list">List.</param>
    private bool IsOrder(List<Card_GDY> list) {
        // Each card's index must be exactly one below the card before it, so the list must run
        // downward without gaps or repeats: 9,8,7 passes, while 9,7,6 and 9,9,8 fail.
        if (list == null || list.Count == 0) return false;

        for (int i = list.Count - 1; i > 0; i--) {
            if (list[i].m_Index != list[i - 1].m_Index - 1) {
                return false;
            }
        }

        // Even a consecutive run fails if it holds the m_Index_2 card, or the m_Index_L1 card
        // while the shared GDY_Data instance reports a Hundred room, so the answer can change with
        // the current room type.
        foreach (Card_GDY card in list) {
            if (card.m_Index == GDY_Define.m_Index_2 || ((Sing_SK<GDY_Data>.Instance.m_RoomType == GDY_RoomType.Hundred) && card.m_Index == GDY_Define.m_Index_L1)) {
                //顺子里有2 或者 百元房顺子里有L1王牌
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 3 3 3 3 
    /// 是否有相同的数
    /// </summary>
    /// <returns><c>true</c>, if same nu was ised, <c>false</c> otherwise.</returns>
    /// <param name="list">List.</param>
    private bool IsSameNum(List<Card_GDY> list) {
        // True when every card has the same index; a single card always passes.
        if (list == null || list.Count == 0) return false;
        for (int i = list.Count - 1; i > 0; i--) {
            if (list[i].m_Index != list[i - 1].m_Index) {
                return false;
            }
        }
        return true;
    }
    #endregion

    #region 两家牌型对比是否可以出牌
    /// <summary>
    /// 判断是否可以出牌（srcingList必须已经时对应牌型）
    /// </summary>
    /// <returns><c>true</c>, if out card was caned, <c>false</c> otherwise.</returns>
    /// <param name="srcList">src牌列表.</param>
    /// <param name="desList">des牌列表.</param>
    public bool CanOutCard(List<Card_GDY> srcList, List<Card_GDY> desList) {
        // An empty list on either side returns false, so passes and leads are not handled here.
        // Both lists are sorted in place below.
        if (srcList == null || srcList.Count == 0 || desList == null || desList.Count == 0) {
            //pass 或者 主动出牌
            return false;
        }

        srcList.Sort(GDY_Define.CompareByIndex);
        desList.Sort(GDY_Define.CompareByIndex);

        int srcCount = srcList.Count;
        int desCount = desList.Count;

        // Types are recomputed from the cards, so a srcList that forms no shape cannot win.
        int srcType = GetCardType(srcList);
        int desType = GetCardType(desList);

        //没有牌型 或者 对方是火箭
        if (srcType == 0 || desType == 0 || desType == 9) {
            // Type 9 cannot be beaten, and a shapeless play never wins either way.
            return false;
        }

        if (desType == srcType) {
            //牌型一样
            List<Card_GDY> srcNormalList = GetList(srcList, ListType.Normal);
            // Ranks below come from the non-joker cards only, not from the ranks jokers could
            // stand for.
            List<Card_GDY> desNormalList = GetList(desList, ListType.Normal);

            //不是三张或者炸弹时牌数量必须一样
            if (desType < 5 && srcCount != desCount) {
                // Singles, pairs, straights and pair-runs must match in card count; triples and
                // bombs skip this, so bombs of different sizes compare by rank alone.
                return false;
            }

            int srcIndex = 0;
            int desIndex = 0;

            switch (desType) {
            case 1:
            case 2:
                //单张，两张
                srcIndex = srcNormalList[0].m_Index;
                // The first real card gives the rank, so a pair made of one card and a joker uses
                // that card's index.
                desIndex = desNormalList[0].m_Index;

                // Only the next rank up wins, e.g. 6 beats 5 but 7 does not; the m_Index_2 card is
                // the exception and beats any lower index.
                if (srcIndex == desIndex + 1) {
                    return true;
                }
                if (srcIndex == GDY_Define.m_Index_2 && srcIndex > desIndex) {
                    return true;
                }
                break;
            case 3:
            case 4:
                //顺子和飞机
                bool desIsOrder = IsOrder(desNormalList);
                bool srcIsOrder = IsOrder(srcNormalList);

                // Joker counts, since the normal lists leave jokers out.
                int desCutNum = desCount - desNormalList.Count;
                int srcCutNum = srcCount - srcNormalList.Count;

                // The joker branch applies only when a play with jokers has strictly consecutive
                // real cards; a pair-run whose real cards repeat a rank fails IsOrder and uses the
                // plain comparison below.
                if (srcCutNum > 0 && srcIsOrder || desCutNum > 0 && desIsOrder) {
                    //顺子或者飞机带癞子的时候要特殊处理
                    int newDesEndIndex = desNormalList[desNormalList.Count - 1].m_Index;
                    // The lowest real index is shifted down by the joker count when the first
                    // index plus the jokers reaches 15; for src it also shifts when the lowest
                    // index minus the jokers stays at 3 or more. Example: src 6,5 plus one joker
                    // against des 5,4,3 gives 5 - 1 = 4, which is 3 + 1, so src wins.
                    if (desNormalList[0].m_Index + desCutNum >= 15) {
                        newDesEndIndex -= desCutNum;
                    }
                    int newSrcEndIndex = srcNormalList[srcNormalList.Count - 1].m_Index;
                    if ((srcNormalList[srcNormalList.Count - 1].m_Index - srcCutNum >= 3) || (srcNormalList[0].m_Index + srcCutNum >= 15)) {
                        newSrcEndIndex -= srcCutNum;
                    }
                    if (newSrcEndIndex == newDesEndIndex + 1) {
                        return true;
                    }
                    else if (srcNormalList[srcNormalList.Count - 1].m_Index == newDesEndIndex + 1) {
                        return true;
                    }
                    else {
                        return false;
                    }
                }
                else {
                    // With equal sizes, comparing the last cards after sorting decides: the src
                    // run must sit exactly one rank higher, as 7,6,5 over 6,5,4.
                    return (srcNormalList[srcNormalList.Count - 1].m_Index == desNormalList[desNormalList.Count - 1].m_Index + 1);
                }
            case 5:
            // Triples and bombs win on any higher rank, not only the next one.
            case 7:
                //三张，炸弹
                return srcNormalList[0].m_Index > desNormalList[0].m_Index;
            }
        }
        else {
            // Across types, a single, pair, straight or pair-run falls only to types 5, 7 or 9; a
            // triple falls to a bomb or the jokers, and a bomb only to the jokers, since 9 > 7 >
            // 5.
            switch (desType) {
            case 1:
            case 2:
            case 3:
            case 4:
                //单张，对子，顺子，飞机只有三张以上的牌型可以管上
                if (srcType < 5) {
                    return false;
                }
                return true;
            case 5:
            case 7:
                //三张，炸弹的情况
                return srcType > desType;
            }
        }
        // Reached when the types match but no rule above accepts src, such as a single two ranks
        // higher.
        return false;
    }
    #endregion
    #region 提示功能
    /// <summary>
    /// 提示功能总接口
    /// </summary>
    /// <returns>The card list.</returns>
    /// <param name="srcList">Src list.</param>
    /// <param name="desList">Des list.</param>
    public List<List<Card_GDY>> FindCardList(List<Card_GDY> srcList, List<Card_GDY> desList) {
        // With no play to beat, the free-play overload answers. Otherwise null comes back for an
        // empty hand or when desList is shapeless or the two jokers, and a possibly empty list of
        // candidate plays comes back in every other case.
        if (desList == null || desList.Count == 0) {
            return FindCardList(srcList);
        }
        if (srcList == null || srcList.Count == 0) {
            return null;
        }

        srcList.Sort(GDY_Define.CompareByIndex);
        desList.Sort(GDY_Define.CompareByIndex);

        int cardType = GetCardType(desList);
        if (cardType == 0 || cardType == 9) {
            return null;
        }

        List<List<Card_GDY>> listList = new List<List<Card_GDY>>();

        // Three views of the hand: all real cards, real cards without 2s for runs, and jokers.
        List<Card_GDY> normalList = GetList(srcList, ListType.Normal);
        List<Card_GDY> lineList = GetList(srcList, ListType.Line);
        List<Card_GDY> kingList = GetList(srcList, ListType.King);

        // Candidates are appended in a fixed order: same-shape plays from real cards, bombs from
        // real cards, plays that use jokers, then the joker pair, so plays without jokers come
        // first.
        switch (cardType) {
        case 1:
        case 2:
            //单张，两张
            AddSingleMap(listList, normalList, null, desList, cardType);
            AddBombMap(listList, normalList, null, desList, cardType);
            ChoiceKings(listList, normalList, kingList, desList);
            AddKingMap(listList, kingList, desList);
            break;
        case 3:
        case 4:
            //顺子、连对
            AddLineMap(listList, lineList, null, desList);

            //炸弹应该放在最后推牌
            AddBombMap(listList, normalList, null, desList, cardType);
            ChoiceKings(listList, normalList, kingList, desList);
            AddKingMap(listList, kingList, desList);
            break;
        case 5:
        case 7:
            //三珠、炸弹
            AddBombMap(listList, normalList, null, desList, cardType);
            ChoiceKings(listList, normalList, kingList, desList);
            AddKingMap(listList, kingList, desList);
            break;
        }
        return listList;
    }

    /// <summary>
    /// 插入癞子生成listList
    /// </summary>
    /// <param name="result">Result.</param>
    /// <param name="list">List.</param>
    /// <param name="kingList">King list.</param>
    /// <param name="desList">Des list.</param>
    private void ChoiceKings(List<List<Card_GDY>> result, List<Card_GDY> list, List<Card_GDY> kingList, List<Card_GDY> desList) {
        // Returns when there are no jokers to substitute, which includes the case
        // where both lists are empty.
        if (kingList.Count == 0) return;

        // Uses the first joker alone, then the first two, and so on, so plays needing fewer jokers
        // are built before those needing more.
        int index = 0;
        while (index < kingList.Count) {
            index++;

            List<Card_GDY> tmpList = new List<Card_GDY>();
            for (int i = 0; i < index; i++) {
                tmpList.Add(kingList[i]);
            }
            CallBack_Notice(result, list, tmpList, tmpList.Count, desList);
        }
    }

    /// <summary>
    /// 递归插入每种牌，看看是否和list能成可出的牌
    /// </summary>
    /// <returns><c>true</c>, if back_ notice was called, <c>false</c> otherwise.</returns>
    /// <param name="result">Result.</param>
    /// <param name="list">List.</param>
    /// <param name="kingList">King list.带入的所有带入的王牌</param>
    /// <param name="kingCount">剩余带入王牌个数.</param>
    /// <param name="desList">Des list.</param>
    private bool CallBack_Notice(List<List<Card_GDY>> result, List<Card_GDY> list, List<Card_GDY> kingList, int kingCount, List<Card_GDY> desList) {
        if (kingCount == 0) {
            return false;
        }
        // The type to beat is worked out once per call, before the trial loop.
        int cardType = GetCardType(desList);

        // Trial indices run 3 to 13, then 14 and 15 wrap to 1 and 2, giving 13 trials per joker;
        // unlike ChoiceKind this also tries index 2.
        for (int i = 3; i <= 15; i++) { //2也可以插入
            int index = i;
            if (i >= 14) {
                index -= 13;
            }
            List<Card_GDY> cardsList = new List<Card_GDY>(list.ToArray());
            Card_GDY card = new Card_GDY(index);
            // Clearing m_Need leaves the trial card out when a candidate is copied into the
            // result; the jokers from kingList are added in its place.
            card.m_Need = false;
            cardsList.Add(card);
            cardsList.Sort(GDY_Define.CompareByIndex);

            if (kingCount > 1) {
                //循环遍历
                if (CallBack_Notice(result, cardsList, kingList, kingCount - 1, desList)) {
                    // Every path of this method returns false, so this exit is never taken and all
                    // fills are explored.
                    return true;
                }
            }
            else {
                // At the last joker the filled hand is matched against the shape to beat, and
                // bombs are tried whatever that shape is.
                if (cardType == 3 || cardType == 4) {
                    AddLineMap(result, cardsList, kingList, desList);
                }
                else if (cardType == 1 || cardType == 2) {
                    AddSingleMap(result, cardsList, kingList, desList, cardType);
                }
                AddBombMap(result, cardsList, kingList, desList, cardType);
            }
        }
        return false;
    }

    //插入顺子
    private void AddLineMap(List<List<Card_GDY>> result, List<Card_GDY> srcList, List<Card_GDY> kingList, List<Card_GDY> desList) {
        // Builds runs from srcList that beat desList's run. des's last non-2 card gives endIndex
        // for ListToBigMap, and GDY_Define supplies how many ranks are needed and how many cards
        // each must hold.
        if (srcList == null || srcList.Count == 0) return;

        int srcType = GetCardType(desList);
        if (srcType == 0) return;
        if (!GDY_Define.IsLineType(srcType)) return;

        List<Card_GDY> lineList = GetList(desList, ListType.Line);
        if (lineList == null || lineList.Count == 0) return;
        int endIndex = lineList[lineList.Count - 1].m_Index;

        //所需牌数量
        int needCount = GDY_Define.GetLineCount(srcType, desList.Count);
        int needSameNum = GDY_Define.GetLineSameNum(srcType);
        if (needCount == 0) {
            return;
        }

        //转化结构
        List<CardMap_GDY> mapList = GDY_Define.ListToBigMap(srcList, needSameNum, endIndex);
        // A window of needCount map entries slides from the end toward the front: with 5 entries
        // and needCount 3, mapCount starts at 2 and the windows cover entries 4..2, 3..1 and 2..0.
        // Entries with too few cards are skipped, so a window can come up short; CanOutCard then
        // rejects it.
        int mapCount = mapList.Count - needCount;
        if (mapCount >= 0) {
            int index = 0;
            while (mapCount >= 0) {
                List<Card_GDY> cardsList = new List<Card_GDY>();

                for (int i = mapList.Count - 1 - index; i >= mapCount; i--) {
                    CardMap_GDY map = mapList[i];
                    if (map.count < needSameNum) continue;

                    for (int j = 0; j < needSameNum; j++) {
                        cardsList.Add(map.cardlist[j]);
                    }
                }

                // With jokers, a candidate is kept only when GetKingChangeNum matches the number
                // of jokers in use, and the stored play is those jokers plus the candidate's
                // m_Need cards.
                int kingChangeNum = GDY_Define.GetKingChangeNum(cardsList);
                if (kingList == null || kingList.Count == 0) {
                    if (CanOutCard(cardsList, desList)) {
                        result.Add(cardsList);
                    }
                }
                else {
                    if (kingChangeNum == kingList.Count && CanOutCard(cardsList, desList)) {
                        List<Card_GDY> tmpList = new List<Card_GDY>();
                        foreach (Card_GDY card in kingList) {
                            tmpList.Add(card);
                        }
                        foreach (Card_GDY card in cardsList) {
                            if (card.m_Need) {
                                tmpList.Add(card);
                            }
                        }
                        result.Add(tmpList);
                    }
                }
                mapCount--;
                index++;
            }
        }
    }

    /// <summary>
    /// 插入单牌或对子
    /// </summary>
    /// <param name="result">Result.</param>
    /// <param name="srcList">Src list.</param>
    /// <param name="kingList">King list.</param>
    /// <param name="desList">Des list.</param>
    /// <param name="desType">Des type.</param>
    private void AddSingleMap(List<List<Card_GDY>> result, List<Card_GDY> srcList, List<Card_GDY> kingList, List<Card_GDY> desList, int desType) {
        if (srcList == null || srcList.Count == 0 || desList == null || desList.Count == 0) return;
        if (desType == 0) {
            return;
        }
        if (desType != 1 && desType != 2) return;

        // Despite its name, maxIndex ends as the smallest index in desList, which for a pair is
        // the rank both cards share.
        int maxIndex = GDY_Define.m_Index_L2;
        foreach (Card_GDY card in desList) {
            if (card.m_Index < maxIndex) {
                maxIndex = card.m_Index;
            }
        }

        List<CardMap_GDY> mapList = GDY_Define.ListToMap(srcList);
        //插入单张，两张
        int indexNum = 0;
        // indexNum is one less than the cards needed: 0 for a single, 1 for a pair.
        if (desType == 2) {
            indexNum = 1;
        }
        if (kingList == null || kingList.Count == 0) {
            // Without jokers, singles come from ranks held once, then from ranks held twice, which
            // splits a pair; pairs only from ranks held exactly twice. Ranks held three or more
            // times are left to AddBombMap. A rank qualifies only one above des or as the
            // m_Index_2 card above it, as in CanOutCard.
            for (int j = indexNum; j < 2; j++) {
                for (int i = mapList.Count - 1; i >= 0; i--) {
                    CardMap_GDY map = mapList[i];
                    List<Card_GDY> cardsList = new List<Card_GDY>();
                    if (map.count == j + 1) {
                        if (map.index == (maxIndex + 1) || (map.index == GDY_Define.m_Index_2 && map.index > maxIndex)) {
                            for (int k = 0; k < indexNum + 1; k++) {
                                cardsList.Add(map.cardlist[k]);
                            }
                        }
                    }
                    if (cardsList.Count > 0) result.Add(cardsList);
                }
            }
        }
        else {
            //result有且只有一张牌为结果
            if (result.Count > 0) return;

            //单张不用一张癞子推
            if (desType == 1 && kingList.Count == 1) {
                return;
            }

            // This joker pass adds plays only if result was empty on entry, so once one call adds
            // candidates, later calls add none. Ranks that don't qualify leave cardsList empty,
            // which CanOutCard rejects.
            for (int i = mapList.Count - 1; i >= 0; i--) {
                CardMap_GDY map = mapList[i];
                List<Card_GDY> cardsList = new List<Card_GDY>();
                if (map.count == indexNum + 1) {
                    if (map.index == (maxIndex + 1) || (map.index == GDY_Define.m_Index_2 && map.index > maxIndex)) {
                        for (int k = 0; k < indexNum + 1; k++) {
                            cardsList.Add(map.cardlist[k]);
                        }
                    }
                }

                int kingChangeNum = GDY_Define.GetKingChangeNum(cardsList);
                if (kingChangeNum == kingList.Count && CanOutCard(cardsList, desList)) {
                    List<Card_GDY> tmpList = new List<Card_GDY>();
                    foreach (Card_GDY card in kingList) {
                        tmpList.Add(card);
                    }
                    foreach (Card_GDY card in cardsList) {
                        if (card.m_Need) {
                            tmpList.Add(card);
                        }
                    }
                    result.Add(tmpList);
                }
            }
        }
    }

    /// <summary>
    /// 插入癞子生成cardList（一对癞子或者火箭）
    /// </summary>
    /// <param name="result">Result.</param>
    /// <param name="kingList">King list.</param>
    /// <param name="desList">Des list.</param>
    private void AddKingMap(List<List<Card_GDY>> result, List<Card_GDY> kingList, List<Card_GDY> desList) {
        // Only exactly two jokers form a play; CanOutCard accepts it only when their indices
        // differ, making type 9, which beats any shape.
        if (kingList != null && kingList.Count == 2) {
            List<Card_GDY> tmpList = new List<Card_GDY>();
            foreach (Card_GDY card in kingList) {
                tmpList.Add(card);
            }
            if (CanOutCard(tmpList, desList)) {
                result.Add(tmpList);
            }
        }
    }

    /// <summary>
    /// 插入炸弹 >= 3  选择最大的炸弹
    /// </summary>
    /// <param name="result">Result.</param>
    /// <param name="srcList">Src list.</param>
    /// <param name="kingList">King list.</param>
    /// <param name="desList">Des list.</param>
    /// <param name="desType">Des type.</param>
    private void AddBombMap(List<List<Card_GDY>> result, List<Card_GDY> srcList, List<Card_GDY> kingList, List<Card_GDY> desList, int desType) {
        if (srcList == null || srcList.Count == 0) return;
        if (desType == 0) {
            return;
        }

        // Ranks held three or more times are grouped by card count, each group in
        // CompareByNoticeCount order. Triples are included, so against a single or a pair a triple
        // is offered too.
        List<CardMap_GDY> mapList = GDY_Define.ListToMap(srcList);

        //需要按大小排序，选政王炸弹
        mapList.Sort(GDY_Define.CompareByNoticeCount);

        Dictionary<int, List<List<Card_GDY>>> dict = new Dictionary<int, List<List<Card_GDY>>>();
        for (int i = 0; i < mapList.Count; i++) {
            CardMap_GDY map = mapList[i];
            if (map.count < 3) continue;
            if (!dict.ContainsKey(map.count)) {
                List<List<Card_GDY>> tmpList = new List<List<Card_GDY>>();
                tmpList.Add(map.cardlist);
                dict.Add(map.count, tmpList);
            }
            else {
                dict[map.count].Add(map.cardlist);
            }
        }

        //分数量最小的最大牌给出来
        List<List<Card_GDY>> tmpListList = new List<List<Card_GDY>>();
        foreach (KeyValuePair<int, List<List<Card_GDY>>> kag in dict) {
            foreach (List<Card_GDY> cardsList in kag.Value) {
                int kingChangeNum = GDY_Define.GetKingChangeNum(cardsList);

                // Every group must beat desList through CanOutCard; with jokers, the joker-count
                // and m_Need filtering from AddLineMap applies as well.
                if (kingList == null || kingList.Count == 0) {
                    if (CanOutCard(cardsList, desList)) {
                        tmpListList.Add(cardsList);
                    }
                }
                else {
                    if (kingChangeNum == kingList.Count && CanOutCard(cardsList, desList)) {
                        List<Card_GDY> tmpList = new List<Card_GDY>();
                        foreach (Card_GDY card in kingList) {
                            tmpList.Add(card);
                        }
                        foreach (Card_GDY card in cardsList) {
                            if (card.m_Need) {
                                tmpList.Add(card);
                            }
                        }
                        tmpListList.Add(tmpList);
                    }
                }
            }
        }

        for (int i = 0; i < tmpListList.Count; i++) {
            result.Add(tmpListList[i]);
        }
    }
    #endregion
    #region 自由出牌
    //全局搜索出牌
    public List<List<Card_GDY>> FindCardList(List<Card_GDY> srcList) {
        // Free-play hints: null for an empty hand, otherwise at least one play. The hand is sorted
        // in place.
        if (srcList == null || srcList.Count == 0) {
            return null;
        }

        srcList.Sort(GDY_Define.CompareByIndex);

        List<List<Card_GDY>> listList = new List<List<Card_GDY>>();

        List<Card_GDY> normalList = GetList(srcList, ListType.Normal);
        List<Card_GDY> kingList = GetList(srcList, ListType.King);

        AddMyMap(listList, normalList, null);
        // Substitution runs only for one or two jokers, trying the first joker alone and then
        // both.
        if (kingList.Count > 0 && kingList.Count <= 2) {
            //3个王牌没有自由牌
            int index = 0;
            while (index < kingList.Count) {
                index++;

                List<Card_GDY> tmpList = new List<Card_GDY>();
                for (int i = 0; i < index; i++) {
                    tmpList.Add(kingList[i]);
                }
                CallBack_MyCard(listList, normalList, tmpList, tmpList.Count);
            }
        }

        List<Card_GDY> desList = new List<Card_GDY>();
        // A one-card list of index 3 gives AddKingMap something to compare against, so the joker
        // pair is offered when CanOutCard ranks it above that single.
        desList.Add(new Card_GDY(3));
        AddKingMap(listList, kingList, desList);

        // If nothing qualified, the last card of the sorted hand is offered alone, so a non-empty
        // hand always yields a play.
        if (listList.Count == 0) {
            List<Card_GDY> tmpList = new List<Card_GDY>();
            tmpList.Add(srcList[srcList.Count - 1]);
            listList.Add(tmpList);
        }
        return listList;
    }

    /// <summary>
    /// 插入癞子生成listlist
    /// </summary>
    /// <param name="result">Result.</param>
    /// <param name="list">List.</param>
    /// <param name="kingList">King list.</param>
    /// <param name="kingCount">King count.</param>
    private void CallBack_MyCard(List<List<Card_GDY>> result, List<Card_GDY> list, List<Card_GDY> kingList, int kingCount) {
        if (kingCount == 0) {
            return;
        }

        // Same trial order as CallBack_Notice, 3 to 13 then 1 and 2, with no early exit; the last
        // level passes the filled hand and the jokers in use to AddMyMap.
        for (int i = 3; i <= 15; i++) {
            int index = i;
            if (i >= 14) {
                index -= 13;
            }
            List<Card_GDY> cardsList = new List<Card_GDY>(list.ToArray());
            Card_GDY card = new Card_GDY(index);
            card.m_Need = false;
            cardsList.Add(card);
            cardsList.Sort(GDY_Define.CompareByIndex);

            if (kingCount > 1) {
                //循环遍历
                CallBack_MyCard(result, cardsList, kingList, kingCount - 1);
            }
            else {
                AddMyMap(result, cardsList, kingList);
            }
        }
    }

    /// <summary>
    /// 增加结果listlist项
    /// </summary>
    /// <param name="result">Result.</param>
    /// <param name="srcList">List.</param>
    /// <param name="kingList">King list.</param>
    private void AddMyMap(List<List<Card_GDY>> result, List<Card_GDY> srcList, List<Card_GDY> kingList) {
        if (srcList == null || srcList.Count == 0) return;

        // Runs are gathered first, then pairs and singles, then triples and bombs.
        List<CardMap_GDY> mapList = GDY_Define.ListToMap(srcList);
        for (int j = 1; j < 3; j++) {
            int count = 0;
            int desType = 0;
            int minLength = 0;
            // On the pass with j = 1, straights of at least 3 cards come from ranks held once or
            // twice, taking one card each. On the pass with j = 2, pair-runs of at least 4 cards
            // come from ranks held exactly twice, taking both.
            if (j == 1) {
                count = 3;
                minLength = 1;
                desType = 3;
            }
            else if (j == 2) {
                count = 4;
                minLength = 2;
                desType = 4;
            }

            List<Card_GDY> cardList = new List<Card_GDY>();
            foreach (CardMap_GDY map in mapList) {
                // Ranks held three or more times are kept out of runs; for 2s and jokers the break
                // fires on the first iteration, so they add nothing.
                if (map.count >= 3 || map.count < minLength) continue;
                for (int i = 0; i < j; i++) {
                    if (map.cardlist[0].m_Index == GDY_Define.m_Index_2 || map.cardlist[0].m_Index == GDY_Define.m_Index_L1 || map.cardlist[0].m_Index == GDY_Define.m_Index_L2) {
                        //百搭和大小王不算顺子
                        break;
                    }
                    cardList.Add(map.cardlist[i]);
                }
            }
            int mapCount = 0;
            // mapCount grows by one per outer step, so cardList.Count - mapCount equals i + 1 and
            // every window ends at i with at least count cards. With 7,6,5,4 and count 3: i = 3
            // gives 6,5,4 and 7,6,5,4; i = 2 gives 7,6,5. GetCardType keeps only the wanted type,
            // which also drops pair windows starting mid-pair.
            for (int i = cardList.Count - 1; i >= 0; i--) {
                for (int l = i - count + 1; l >= 0; l--) {
                    List<Card_GDY> cardsList = new List<Card_GDY>();
                    for (int k = l; k < cardList.Count - mapCount; k++) {
                        cardsList.Add(cardList[k]);
                    }
                    int kingChangeNum = GDY_Define.GetKingChangeNum(cardsList);

                    if (kingList == null || kingList.Count == 0) {
                        if (GetCardType(cardsList) == desType) {
                            result.Add(cardsList);
                        }
                    }
                    else {
                        if (kingChangeNum == kingList.Count && GetCardType(cardsList) == desType) {
                            List<Card_GDY> tmpList = new List<Card_GDY>();
                            foreach (Card_GDY card in kingList) {
                                tmpList.Add(card);
                            }
                            foreach (Card_GDY card in cardsList) {
                                if (card.m_Need) {
                                    tmpList.Add(card);
                                }
                            }
                            result.Add(tmpList);
                        }
                    }
                }
                mapCount++;
            }
        }

        // Pairs come from ranks held exactly twice, then singles from ranks held once, each
        // scanned from the end of mapList. This pass adds plays only when no jokers are in use.
        for (int j = 2; j >= 0; j--) {
            int count = 0;
            int desType = 0;
            if (j == 1) {
                count = 1;
                desType = 1;
            }
            else if (j == 2) {
                count = 2;
                desType = 2;
            }
            for (int i = mapList.Count - 1; i >= 0; i--) {
                CardMap_GDY map = mapList[i];
                List<Card_GDY> cardsList = new List<Card_GDY>();
                if (map.count != count) continue;
                for (int k = 0; k < j; k++) {
                    cardsList.Add(map.cardlist[k]);
                }
                int kingChangeNum = GDY_Define.GetKingChangeNum(cardsList);

                if (kingList == null || kingList.Count == 0) {
                    if (GetCardType(cardsList) == desType) {
                        result.Add(cardsList);
                    }
                }
            }
        }

        // A one-card target of index 2 lets AddBombMap offer every triple or bomb that CanOutCard
        // ranks above that single.
        List<Card_GDY> tmpDesList = new List<Card_GDY>();
        tmpDesList.Add(new Card_GDY(2));
        AddBombMap(result, srcList, kingList, tmpDesList, 1);
    }
    #endregion

    #region 托管牌型判断
    /// <summary>
    /// 全部手牌列表是否可以管上出牌者desList;
    /// 托管策略直接出手牌，返回true,false的话就按照FindCardList()的规则出牌;
    /// </summary>
    /// <param name="srcList">全部手牌列表.</param>
    /// <param name="desList">OtherViewOutList.</param>
    public List<List<Card_GDY>> IsAllCard(List<Card_GDY> srcList, List<Card_GDY> desList) {
        // Offers the whole hand as one play: null when it is empty or has no shape. With nothing
        // to beat, the whole hand is offered; otherwise only if CanOutCard lets it beat desList,
        // else the returned list is empty.
        if (srcList == null || srcList.Count == 0) {
            return null;
        }

        //判断全部牌型
        int srcType = GetCardType(srcList);
        if (srcType == 0) {
            return null;
        }

        List<List<Card_GDY>> listList = new List<List<Card_GDY>>();
        if (desList == null || desList.Count == 0) {
            listList.Add(srcList);
        }
        else if (CanOutCard(srcList, desList)) {
            // The result holds the caller's own srcList, already sorted in place by GetCardType
            // and CanOutCard.
            listList.Add(srcList);
        }
        return listList;
    }
    #endregion
}
