/*
 * Fills a reusable grid with count placeholder cells at start-up and then refreshes every cell
 * once.
 */
using UnityEngine;

public class MovingStarController : MonoBehaviour {

    private UIReuseGrid grid = null;
    public UIReuseGrid Grid { get { return grid; } }

    public int count = 0;
	
	void Awake () {
        // The grid is resolved in Awake so it is ready when Start adds cells.
        grid = GetComponentInChildren<UIReuseGrid>();
	}

    void Start()
    {
        // Cells get indexes 0 to count-1 and an image name such as "name:0"; a count of 0 adds
        // nothing, but the refresh still runs.
        for (int i = 0; i < count; i++)
        {
            ItemCellData data = new ItemCellData();

            data.Index = i;
            data.ImgName = string.Format("name:{0}", i);

            grid.AddItem(data, false);
        }

        grid.UpdateAllCellData();
    }

}
