namespace VelteLix
{
    /// <summary>
    /// One gold or diamond pack of the shop: icons, amounts, price and its index in the CsConst tables.
    /// </summary>
    public class ConversionItemInfo
    {
        public int ItemId;
        public int ArrayId;
        public ConversionItemType ItemType;
        public string MainTokenIcon;
        public string SellTokenIcon;
        public string PayTokenCount;
        public int givingMoney;
        public int gainedMoney;
        public bool SelectState;
    }
}
