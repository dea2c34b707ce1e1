using UnityEngine;

public class InitScrollView : MonoBehaviour
{
	private void Start()
	{
		// Pins content to the top, then refreshes the panel to apply it.
		base.gameObject.GetComponent<UIScrollView>().contentPivot = UIWidget.Pivot.Top;
		base.gameObject.GetComponent<UIScrollView>().panel.Refresh();
	}

	private void Update()
	{
	}
}
