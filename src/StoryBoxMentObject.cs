using UnityEngine;

/// <summary>
/// A story line shown in a box instead of the usual script window.
/// </summary>
public class StoryBoxMentObject : StoryObjectUnit
{
    public UILabel mentLabel;

    public void SetMent(string _ment)
    {
        mentLabel.text = _ment;
    }
}
