/// <summary>
/// One weapon of the featured sale: its id, the image to show and the share cut off its gem price.
/// </summary>
public class FeatureWeaponData
{
	public string WEAPON_ID;
	public int PRIORITY;
	public float CUTOFF_RATE_FLOAT;
	public string IMG_NAME;
}
