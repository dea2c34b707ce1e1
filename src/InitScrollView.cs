/*
 * Sets the scroll view's content pivot to the top once at start, then refreshes its panel.
 */
using UnityEngine;

public class InitScrollView : MonoBehaviour
{
	private void Start()
	{
		GetComponent<UIScrollView>().contentPivot = UIWidget.Pivot.Top;
		GetComponent<UIScrollView>().panel.Refresh();
	}

	private void Update()
	{
	}
}
