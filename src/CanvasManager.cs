/*
 * Passes UI calls through to two PanelManagers: it opens the end panel and closes the score panel.
 */
using UnityEngine;

public class CanvasManager : MonoBehaviour
{

	public PanelManager scorePanel;
    public PanelManager endPanel;

	public void ShowEndPanel()
	{
		endPanel.OpenPanel();
	}

	public void HideScorePanel()
	{
		scorePanel.ClosePanel();
	}
}
