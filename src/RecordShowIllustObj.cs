/*
 * Viewer layer for an enlarged illustration, fed either an already loaded sprite or a bundle asset
 * name. Both paths set the full-illustration mode and then replay the show tweens. In full mode
 * the close action toggles the surrounding UI in and out; otherwise it hides the viewer.
 * OnCloseFullIllust hides the viewer in either mode.
 */
using UnityEngine;

public class RecordShowIllustObj : RLayerController 
{
	public UITweener[] illustTweener;
	public UI2DSprite illust;
	public GameObject illustRoot;
	public GameObject illustShowGroup;
	public GameObject illustTipGroup;
	
	public UITweener[] illustUITweener;
	
	private bool m_IsUIShow = true;

	private bool m_isFullIllust;

	public GameObject showEndingBtn;
	public UIGrid btnGrid;
	
	public override void DoEnable ()
	{
		base.DoEnable ();
	}
	
	public void SetIllust(UI2DSprite _sprite, bool _isFullIllust)
	{
		SetIllustType(_isFullIllust);
		
		illust.sprite2D = _sprite.sprite2D;
		illust.MakePixelPerfect();
		
		ShowAni();
	}
	
	public void SetIllust(BundleManager.BundleName _bundleType, string _bundleName, bool _isFullIllust, bool _isShowEndingBtn = false)
	{
		SetIllustType(_isFullIllust);
		
		// Showing or hiding the ending button changes the grid's contents, so the grid is told to
		// reposition.
		showEndingBtn.SetActive(_isShowEndingBtn);
		btnGrid.repositionNow = true;
		
		GameBase.Instance.bundleManager.SetSpriteAsset(illust, _bundleName, _bundleType, true);
		
		ShowAni();
	}
	
	private void SetIllustType(bool _isFullIllust)
	{
		illustRoot.SetActive(true);
		
		m_isFullIllust = _isFullIllust;
		illustTipGroup.SetActive(m_isFullIllust);
	}
	
	private void ShowAni()
	{
		Debug.Log("==========ShowAni");
		illustRoot.SetActive(true);
		illustShowGroup.SetActive(true);
		
		for(int i=0; i < illustTweener.Length; i++)
		{
			illustTweener[i].ResetToBeginning();
			illustTweener[i].PlayForward();
		}
	}
	
	public void OnCloseIllust()
	{
		if(m_isFullIllust)
		{
			VisibleUI();
		}
		else 
		{
			illustRoot.SetActive(false);
		}
	}
	
	private void VisibleUI()
	{
		// m_IsUIShow starts true, so the first close in full mode hides the UI by playing forward,
		// and the second close plays those tweens in reverse to bring the UI back.
		m_IsUIShow = !m_IsUIShow;
		
		if(m_IsUIShow)
		{
			for(int i=0; i < illustUITweener.Length; i++)
			{
				illustUITweener[i].PlayReverse();
			}
		}
		else 
		{
			for(int i=0; i < illustUITweener.Length; i++)
			{
				illustUITweener[i].enabled = true;
				illustUITweener[i].PlayForward();
			}
		}
	}
	
	public void OnCloseFullIllust()
	{
		illustRoot.SetActive(false);
	}
}
