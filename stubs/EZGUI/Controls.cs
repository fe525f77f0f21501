// Stand-in for EZ GUI's controls (UIButton, UIPanelManager): they hold what the scripts set; nothing draws, clicks or animates them.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public float width;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = string.Empty;
	public bool controlIsEnabled = true;
}

public class UIPanelManager : MonoBehaviour
{
	public void BringIn(string panelName) { BringInImmediate(panelName); }

	public void BringInImmediate(string panelName)
	{
		for (int i = 0; i < transform.childCount; ++i)
			transform.GetChild(i).gameObject.SetActive(transform.GetChild(i).name == panelName);
	}
}
