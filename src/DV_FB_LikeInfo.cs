/*
 * Plain data holder for one liked page's id, name and creation time text.
 */
using UnityEngine;

public class DV_FB_LikeInfo  {

	public string Id;
	public string Name;
	public string CreatedTime;
}
