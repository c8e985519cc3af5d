/*
 * Sets up the collection panel by labelling each box with a level number taken from its name, then
 * asks every Show child to tint itself from saved data. Closing returns to the start panel.
 */
using UnityEngine;

public class ShowForm : MonoBehaviour
{
	public GameObject clickPosition;
	public Transform[] boxArray;
	
	/// <summary>
	/// Init()
	/// </summary>
	public void Init()
	{
		foreach(Transform box in boxArray)
		{
			string levelText = box.name;
			// A 4-character name yields its last character and a 5-character name its last two, so
			// a name ending in 12 gives level 12.
			if(levelText.Length == 4)
			{
				levelText = levelText.Substring(3,1);
			}
			else if (levelText.Length == 5)
			{
				levelText = levelText.Substring(3,2);
			}
			box.FindChild("level").GetComponent<UILabel>().text = string.Format(CConstString.Show_LevelName, int.Parse(levelText));
		}
		
		foreach(Show show in GetComponentsInChildren<Show>())
		{
			show.Init();
		}
	}

	/// <summary>
	/// OnClose
	/// </summary>
	void OnClose()
	{
		Global.audioMgr.PlayAudio("Close", true);
		Global.ShowFormMgr.CloseForm();
		Global.StartFormMgr.OpenForm();
	}
	/// <summary>
	/// OnClickDialogReturn
	/// </summary>
	/// <param name="id">索引</param>
	void OnClickDialogReturn(byte id)
	{
		
	}
	

}
