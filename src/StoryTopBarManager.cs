/*
 * Shows the given story name in the top bar label.
 */
using UnityEngine;

public class StoryTopBarManager : MonoBehaviour {
    public UILabel storyNameLabel;
    
    public void SetTopBar(string _storyName)
    {
        storyNameLabel.text = _storyName;
    }
}
