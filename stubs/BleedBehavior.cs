// Stand-in for the screen-blood camera effect (a renderer): it only keeps the amount of blood.
public class BleedBehavior
{
	public static float BloodAmount;
}
