/// <summary>
/// Immutable store item: display name, store identifier and price string for display.
/// </summary>
public class Product
{
    public Product(string name, string productId, string price)
    {
        this.Name = name;
        this.ProductIdentifier = productId;
        this.Price = price;
    }

    public string Name { get; private set; }

    public string ProductIdentifier { get; private set; }

    public string Price { get; private set; }
}
