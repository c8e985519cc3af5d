/*
 * Per-item record: id, name, count, bought flag, and display sprite and label.
 */
using UnityEngine;

public class ToolInfo : MonoBehaviour {
    public string name = string.Empty;
    public ToolsID toolId;
    public bool isBought;
    public int toolCount;
    public UISprite sprite;
    public UILabel label;
}
