/*
 * Keeps an ordered list of active layers in which the last entry is the top. AddLayer ignores
 * duplicates. BackPrevLayer pops the top entry and then calls its GoBackPrevLayer. RBackManager
 * uses IsNullList and BackPrevLayer to step back one layer at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RLayerManager : MonoBehaviour
{
    public List<RLayerController> layerList = new List<RLayerController>();

#region Implement
    private void Start()
    {
    }
#endregion Implement

#region Override

#endregion Override

#region Method

    public void AddLayer(RLayerController _layer)
    {
        // The Contains check keeps a layer from appearing twice when it is enabled again without
        // being removed. List.Contains is a linear scan.
        if(layerList.Contains(_layer))
            return;

        layerList.Add(_layer);
    }

    public void RemoveLayer(RLayerController _layer)
    {
        // List.Remove only returns false for an absent layer, so a missing entry changes nothing.
        layerList.Remove(_layer);
    }

    public void BackPrevLayer()
    {
        if (IsNullList() == false)
        {
            // The top layer is removed before GoBackPrevLayer, so the previous layer it enables is
            // registered again as the new top entry.
            RLayerController topLayer = layerList[layerList.Count - 1];
            layerList.RemoveAt(layerList.Count - 1);
            topLayer.GoBackPrevLayer();
        }
    }

    public bool IsNullList()
    {
        // Returns true only for an empty list.
        return layerList.Count > 0 ? false : true;
    }

    public void ClearLayer()
    {
        // Only the list is emptied; no layer object is deactivated.
        layerList.Clear();
    }

    #endregion Method


}
