/*
 * Inspector-set holder tying a ToolsID item type to an icon sprite and a label.
 */
using UnityEngine;

public class FixGrid : MonoBehaviour
{
    public ToolsID goodtype;

    public UISprite icon;

    public UILabel label;
}
