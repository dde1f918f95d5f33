    /// 牌型类
    public class GDY_CardType
    {
        /// 错误牌型
        public const byte CT_ERROR = 0;
        /// 单牌类型
        public const byte CT_SINGLE = 1;  
        /// 对牌类型
        public const byte CT_DOUBLE = 2;

        public const byte CT_SINGLE_LINE = 3;
        public const byte CT_DOUBLE_LINE = 4;

        /// <summary>
        /// The values 5, 7 and 9 are not consecutive, so compare against these names rather than by
        /// arithmetic.
        /// </summary>
        public const byte CT_BOMB_3 = 5;
        public const byte CT_BOMB_4 = 7;
        public const byte CT_BOMB_KING = 9;
    }
