// Stand-in for the app store: it gives each product's price text from its own price list; nothing is bought here.
public class ExternalInterfaceHandler
{
	public static ExternalInterfaceHandler Instance = new ExternalInterfaceHandler();

	// one price for each eIAP_Product_Types
	readonly string[] prices = { "$1.99", "$2.99", "$3.99", "$0.99" };

	public string getStringForBuyButtons(int product) => prices[product];
}
