/*
 * Two shop categories, Weapon (0) and Innate (1), numbered by declaration order.
 */
namespace VelteLix
{
	public enum ShopCategory
	{
		Weapon,
		Innate
	}
}
