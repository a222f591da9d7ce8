/*
 * The two pack kinds in the shop: diamond purchases and gold purchases.
 */
namespace VelteLix
{
	public enum ConversionItemType
	{
		BUY_DIAMOND,
		BUY_GOLD
	}
}
