using UnityEngine;

/// <summary>
/// Side bar with the 1-jiao pack button, shown while that pack can still be bought.
/// </summary>
public class MenuLeftBar : MonoBehaviour
{
	public GameObject yiJiao;
	public YiJiaoSales yiJiaoSales;
	public UIGrid grid;

	void Start()
	{
		Refresh();
	}

	public void Refresh()
	{
		yiJiao.SetActive(PackageDatas.isPackageAvailable(yiJiaoSales.packageIndex));
		grid.repositionNow = true;
	}

	public void ClickYiJiao()
	{
		yiJiaoSales.Show();
		AudioManager.INSTANCE.Play("UI/tab");
	}
}
