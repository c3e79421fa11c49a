/*
 * On each enable in play mode, captures a snapshot to a temporary JPEG and keeps the share button
 * disabled until the capture finishes and the preview shows. The share button then passes that
 * file to ShareManager, with success and failure tips.
 */
using UnityEngine;
using UnityEngine.UI;

public class SharePreviewUI : MonoBehaviour
{
	public RawImage m_PreviewImage;

	public Button m_ShareButton;

	private string m_ShareFilePath;

	private void OnEnable()
	{
		if (!Application.isPlaying)
		{
			return;
		}
		m_ShareButton.enabled = false;
		m_ShareFilePath = Application.temporaryCachePath + "/preview.jpg";
		m_PreviewImage.gameObject.SetActive(false);
		CameraSnapshotManager.CaptureShot(m_ShareFilePath, OnCaptureShotComplete);
	}

	public void OnShare()
	{
		ShareManager.Inst.Share(string.Empty, string.Empty, null, m_ShareFilePath, string.Empty, delegate
		{
			UILobby.Current.ShowTips(Localization.TipsShareSuccess);
		}, delegate
		{
			UILobby.Current.ShowTips(Localization.TipsShareFail);
		}, null);
	}

	private void OnCaptureShotComplete()
	{
		m_PreviewImage.gameObject.SetActive(true);
		m_PreviewImage.texture = CameraSnapshotManager.Inst.Texture;
		m_ShareButton.enabled = true;
	}
}
