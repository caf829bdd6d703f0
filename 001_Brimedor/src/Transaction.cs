/*
 * Describes one purchase: the shop item name is fixed at construction and must not be null, while
 * shop name and identifiers stay settable. ToString shows only item name and product id.
 */
using JetBrains.Annotations;

public class Transaction
{
    #region Constructors and Destructors
    public Transaction([NotNull] string shopItemName)
    {
        this.ShopItemName = shopItemName;
    }
    #endregion

    #region Public Properties
    public string ShopName { get; set; }

	public string ShopItemName { get; private set; }

	public string ProductIdentifier { get; set; }

	public string Identifier { get; set; }
	#endregion

	#region Public Methods and Operators
	public override string ToString()
	{
		return "{ShopItemName=" + ShopItemName + " ProductId=" + ProductIdentifier + "}";
	}
    #endregion
}
