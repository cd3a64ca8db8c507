/*
 * Shows a side-bar button for each package that PackageDatas reports as available, and opens the
 * package sales screen for the button clicked.
 */
using UnityEngine;

public class MenuRightBar : MonoBehaviour {
	
	public GameObject huimie;
	public GameObject xinghen;
	public GameObject xunmeng;

	public UIGrid grid;
	
	public void ClickXingHen()
	{
		ClickPack(PackageDatas.XingHenIndex);
	}
	
	public void ClickXunMeng()
	{
		ClickPack(PackageDatas.XunMengIndex);
	}
	
	public void ClickHuiMie()
	{
		ClickPack(PackageDatas.HuiMieIndex);
	}
	
	/// <summary>
	/// The index must be set before Show so the sales screen opens on the clicked package.
	/// </summary>
	public void ClickPack(int packageIndex)
	{
		Menu.INSTANCE.mPackageSales._index = packageIndex;
		Menu.INSTANCE.mPackageSales.Show ();
		AudioManager.INSTANCE.Play ("UI/tab");
	}

	void Start()
	{
		Refresh ();
	}
	
	public void Refresh()
	{
		int count = 0;

		if (PackageDatas.isPackageAvailable (PackageDatas.XingHenIndex)) {
			count++;
			xinghen.SetActive(true);
		} else {
			xinghen.SetActive (false);
		}
		
		if (PackageDatas.isPackageAvailable (PackageDatas.HuiMieIndex)) {
			count++;
			huimie.SetActive (true);
		} else {
			huimie.SetActive (false);
		}

		// XunMeng appears only when fewer than two of the other packages are shown, so at most two
		// buttons are ever visible. When XingHen and HuiMie are both available, XunMeng stays
		// hidden even if it is available.
		if (count < 2) {
			if (PackageDatas.isPackageAvailable (PackageDatas.XunMengIndex)) {
				xunmeng.SetActive (true);
			} else {
				xunmeng.SetActive (false);
			}
		} else {
			xunmeng.SetActive (false);
		}
		// Asks the UIGrid to re-lay out its children, which closes the gaps left by hidden
		// buttons.
		grid.repositionNow = true;
	}
}
