using UnityEngine;

public class NavigationControllerScript : MonoBehaviour {
	public UIPanel _stageSelectionPanel;
	public UIPanel _optionsPanel;

	public void ShowStageSelection() {
		ShowPanel(_stageSelectionPanel);
	}

	public void HideStageSelection() {
		HidePanel(_stageSelectionPanel);
	}

	public void ShowOptions() {
		ShowPanel(_optionsPanel);
	}

	public void HideOptions() {
		HidePanel(_optionsPanel);
	}

	/// <summary>
	/// The position and alpha tweens play together. Forward slides the panel in and fades it in,
	/// and reverse undoes both.
	/// </summary>
	private void ShowPanel(UIPanel panel) {
		Utils.GetTweenPositionOfPanel(panel).PlayForward();
		Utils.GetTweenAlphaOfPanel(panel).PlayForward();
	}

	private void HidePanel(UIPanel panel) {
		Utils.GetTweenPositionOfPanel(panel).PlayReverse();
		Utils.GetTweenAlphaOfPanel(panel).PlayReverse();
	}
}
